using System;
using Xunit;

public class NetTests
{
    [Fact]
    public void NetConfig_BuildsEachAddressFromTheServerSettingOfTheMoment()
    {
        string saved = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        try
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
            Assert.Equal("http://127.0.0.1:8090/api/Get_Email_Data", NetConfig.GetHttpUrl(NetConfig.HttpTaskType.HttpTaskType_Get_Email_Data));

            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:5123");
            Assert.Equal("http://127.0.0.1:5123/api/REGISTER", NetConfig.GetHttpUrl(NetConfig.HttpTaskType.HttpTaskType_REGISTER));
            Assert.Equal("ws://127.0.0.1:5123/battle", NetConfig.SocketUrl);

            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "https://127.0.0.1:9443/root/");
            Assert.Equal("wss://127.0.0.1:9443/root/battle", NetConfig.SocketUrl);
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", saved);
        }
    }
}
