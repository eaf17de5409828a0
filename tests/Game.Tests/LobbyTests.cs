using UnityEngine;
using Xunit;

public class LobbyTests
{
    [Fact]
    public void LoadingPanel_ShowsTheRequestCodeThenItsErrorCode()
    {
        LoadingPanelManager loading = new GameObject("LoadingPanel").AddComponent<LoadingPanelManager>();
        loading.codeLabel = new GameObject("code").AddComponent<UILabel>();

        loading.setResquestType("601");
        Assert.Equal("601", loading.codeLabel.text);
        loading.setResquestErrorCode("5-3");
        Assert.Equal("601-5-3", loading.codeLabel.text);
        loading.setResquestType("701");
        Assert.Equal("701", loading.codeLabel.text);
        EngineLoop.Reset();
    }

    [Fact]
    public void SkinConfig_HasAWeaponIconOnlyWhenOneIsNamed()
    {
        SkinItemConfig config = new SkinItemConfig();
        Assert.False(config.hasWiQiIcon());
        config.wuqi_icon = "-1";
        Assert.False(config.hasWiQiIcon());
        config.wuqi_icon = "wuqi_12";
        Assert.True(config.hasWiQiIcon());
    }
}
