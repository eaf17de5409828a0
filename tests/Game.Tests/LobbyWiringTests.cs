using UnityEngine;
using Xunit;

/// <summary>The lobby's parts that its views wire up: the name field, the arenas, the test button.</summary>
public class LobbyWiringTests
{
    static void InLobby()
    {
        Assert.True(EngineLoop.RunUntil(() => UserDataManager.Instance.UserSynchroizedType == UserSynchroizedType.SynchronizedFinish
            && GameObject.Find("UI Root/LoginPanel(Clone)") != null, 20f));
        EngineLoop.RunFrames(5);
    }

    static bool Shown(string path) { return GameObject.Find("UI Root/" + path) != null; }

    [Fact]
    public void Rename_ASensitiveWordIsReplacedWhole_SpecialCharactersAreStripped_AndTheSelectedNameIsSaved()
    {
        using (new TestGame(true, TestGame.ReturningPlayer))
        {
            InLobby();
            UIInput field = GameObject.Find("UI Root/LoginPanel(Clone)/inputItem").GetComponent<UIInput>();
            field.isSelected = true;
            field.value = "idiot";
            EngineLoop.RunFrames(2);
            Assert.Equal("敏感词", TestGame.Label("LoginPanel(Clone)/inputItem/inputLabel"));
            field.value = "D[a]n\"";
            EngineLoop.RunFrames(2);
            Assert.Equal("Dan", TestGame.Label("LoginPanel(Clone)/inputItem/inputLabel"));
            Assert.Equal("Dan", PlayerPrefs.GetString("NickName"));
        }
    }

    [Fact]
    public void Arenas_TheLockTextsShowOnlyOnALockedArena_InPlaceOfItsButtons()
    {
        using (new TestGame(true, TestGame.ReturningPlayer))
        {
            InLobby();
            Assert.False(Shown("LoginPanel(Clone)/lockobj/howtoUnlockLabel"));
            TestGame.Click("LoginPanel(Clone)/buttonRight");
            Assert.Equal("How to unlock", TestGame.Label("LoginPanel(Clone)/lockobj/howtoUnlockLabel"));
            Assert.Equal("Unlocks the advanced arena", TestGame.Label("LoginPanel(Clone)/lockobj/nextArenaUnlockSkillLabel"));
            Assert.False(Shown("LoginPanel(Clone)/Container/unlock"));
            TestGame.Click("LoginPanel(Clone)/buttonLeft");
            Assert.False(Shown("LoginPanel(Clone)/lockobj/howtoUnlockLabel"));
            Assert.True(Shown("LoginPanel(Clone)/Container/unlock"));
        }
    }

    [Fact]
    public void TestButton_ShownWhenTheDebugSwitchIsOn_TogglesTestingAndSavesIt()
    {
        Debugger.ifStartUIShowTesting = true;
        try
        {
            using (new TestGame(true, TestGame.ReturningPlayer))
            {
                InLobby();
                Assert.Equal("dont test", TestGame.Label("LoginPanel(Clone)/testObj/testButton/SkillLabel"));
                TestGame.Click("LoginPanel(Clone)/testObj/testButton");
                Assert.Equal("testing", TestGame.Label("LoginPanel(Clone)/testObj/testButton/SkillLabel"));
                Assert.True(NativeDataManager.Instance.getTesting());
            }
        }
        finally { Debugger.ifStartUIShowTesting = false; }
    }
}
