/*
 * Lobby tests for pieces that its views wire up: the name field's word filter and saving, the
 * arena lock texts, a debug test button, the GDPR data-collection path in settings, and the
 * more-games list. Some of these read switches: a Debugger flag and the GAME_GDPR and
 * GAME_FAMILY_GAMES environment variables. Each switch is set before TestGame starts and cleared
 * in a finally block, so a failed assertion does not leave it on for later tests.
 */
using System;
using UnityEngine;
using Xunit;
using static LobbyPanelTests;

/// <summary>The lobby's parts that its views wire up: the name field, the arenas, the test button, settings' GDPR path, more games.</summary>
public class LobbyWiringTests
{
    [Fact]
    public void Rename_ASensitiveWordIsReplacedWhole_SpecialCharactersAreStripped_AndTheSelectedNameIsSaved()
    {
        using (new TestGame(true, TestGame.ReturningPlayer))
        {
            InLobby();
            UIInput field = GameObject.Find("UI Root/LoginPanel(Clone)/inputItem").GetComponent<UIInput>();
            field.isSelected = true;
            // A value that is a sensitive word is replaced as a whole by the placeholder text, not
            // partly masked.
            field.value = "idiot";
            EngineLoop.RunFrames(2);
            Assert.Equal("敏感词", TestGame.Label("LoginPanel(Clone)/inputItem/inputLabel"));
            // The brackets and the quote are stripped, leaving Dan, which is also saved as
            // NickName.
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
            // buttonRight moves to the next arena, which is locked: its lock texts appear and the
            // unlock container is hidden. buttonLeft goes back, and the reverse holds.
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
                // The label starts as "dont test"; one click switches it to "testing" and turns on
                // NativeDataManager's testing flag.
                Assert.Equal("dont test", TestGame.Label("LoginPanel(Clone)/testObj/testButton/SkillLabel"));
                TestGame.Click("LoginPanel(Clone)/testObj/testButton");
                Assert.Equal("testing", TestGame.Label("LoginPanel(Clone)/testObj/testButton/SkillLabel"));
                Assert.True(NativeDataManager.Instance.getTesting());
            }
        }
        finally { Debugger.ifStartUIShowTesting = false; }
    }

    [Fact]
    public void Settings_InAGdprCountry_DontCollectThenRestart_TurnsOffCollectingAndAsksForARestart()
    {
        Environment.SetEnvironmentVariable("GAME_GDPR", "1");
        try
        {
            using (new TestGame(true, TestGame.ReturningPlayer))
            {
                InLobby();
                TestGame.Click("LoginPanel(Clone)/settingButton");
                EngineLoop.RunFrames(3);
                // Btn_About opens the data-management section; choosing not to collect and then
                // restart shows the restart tip.
                TestGame.Click("SetingPanel(Clone)/moveContainer2/Btn_About");
                TestGame.Click("SetingPanel(Clone)/DataManagentCon/Btn_DontCollect");
                TestGame.Click("SetingPanel(Clone)/DontCollectCon/Btn_Restart");
                Assert.Equal("Restart the game to apply the change", TestGame.Label("SetingPanel(Clone)/RestartTipCon/Txt_RestartTips"));
                // The default of 1 passed to GetInt makes the check fail if the key was never
                // written.
                Assert.Equal(0, PlayerPrefs.GetInt("GDPR_AGREED_COLLECT_DATA", 1));
            }
        }
        finally { Environment.SetEnvironmentVariable("GAME_GDPR", null); }
    }

    [Fact]
    public void MoreGames_TheLobbyButtonOpensTheGamesThePhoneLists()
    {
        // The JSON lists two games; a show_card_red_dot of "1" shows a red dot on the first card
        // and "0" leaves it off the second. The grid children are named by index, 0 and 1.
        Environment.SetEnvironmentVariable("GAME_FAMILY_GAMES", "[{\"pkg_name\":\"a.blocks\",\"title\":\"Blocks\",\"subtitle\":\"Stack\",\"show_card_red_dot\":\"1\"},"
            + "{\"pkg_name\":\"a.kart\",\"title\":\"Kart\",\"subtitle\":\"Race\",\"show_card_red_dot\":\"0\"}]");
        try
        {
            using (new TestGame(true, TestGame.ReturningPlayer))
            {
                InLobby();
                TestGame.Click("LoginPanel(Clone)/moreButton");
                EngineLoop.RunFrames(3);
                Assert.Equal("Blocks", TestGame.Label("MoreGamePanel(Clone)/ScrollView/grid/0/Label"));
                Assert.Equal("Kart", TestGame.Label("MoreGamePanel(Clone)/ScrollView/grid/1/Label"));
                Assert.True(Shown("MoreGamePanel(Clone)/ScrollView/grid/0/redot"));
                Assert.False(Shown("MoreGamePanel(Clone)/ScrollView/grid/1/redot"));
            }
        }
        finally { Environment.SetEnvironmentVariable("GAME_FAMILY_GAMES", null); }
    }
}
