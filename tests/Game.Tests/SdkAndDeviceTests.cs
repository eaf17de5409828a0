using System;
using UnityEngine;
using Xunit;

public class SdkAndDeviceTests
{
    [Fact]
    public void DeviceHelper_ReadsChannelAndDeviceIdFromTheDeviceSettings()
    {
        string channel = Environment.GetEnvironmentVariable("GAME_CHANNEL");
        string device = Environment.GetEnvironmentVariable("GAME_DEVICE_ID");
        try
        {
            Environment.SetEnvironmentVariable("GAME_CHANNEL", "taptap");
            Environment.SetEnvironmentVariable("GAME_DEVICE_ID", "phone-42");
            Assert.Equal("taptap", DeviceHelper.getChannel());
            Assert.Equal("phone-42", DeviceHelper.getDeviceId());

            Environment.SetEnvironmentVariable("GAME_CHANNEL", null);
            Assert.Equal("gp", DeviceHelper.getChannel());
            Assert.True(new Version(DeviceHelper.getVersionCode()) >= new Version("0.0.1"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_CHANNEL", channel);
            Environment.SetEnvironmentVariable("GAME_DEVICE_ID", device);
        }
    }

    [Fact]
    public void GdprConsent_AnAgreementIsKeptAndReported_ARefusalOnlyReported()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteKey("GDPR_HAD_AGREED");
        CMPGDPRUtils.Initialize();
        bool? answer = null;
        CMPGDPRUtils.Instance.onAgreeCallBack = agree => answer = agree;
        GameObject bridge = GameObject.Find("CMPGDPRUtils");

        bridge.SendMessage("OnGDPRResult", "0");
        Assert.False(answer);
        Assert.Equal(0, PlayerPrefs.GetInt("GDPR_HAD_AGREED", 0));

        bridge.SendMessage("OnGDPRResult", "1");
        Assert.True(answer);
        Assert.Equal(1, PlayerPrefs.GetInt("GDPR_HAD_AGREED", 0));
        EngineLoop.Reset();
    }
}
