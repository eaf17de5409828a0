/*
 * Boots the game through TestGame, with or without its server, and checks what the player sees and
 * what is saved. One test reads the lobby labels after a sync. One follows a new player into the
 * offline game. One restarts the scene over the same data folder to show that both best scores
 * come back.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void WithTheServer_TheLobbyShowsTheSavedPlayerAsTheServerSyncedIt()
    {
        // Each saved value is a tab-separated key, type letter and value.
        using (new TestGame(true, "NickName\ts\tAnn", "CoinNum\ti\t120", "DiamondNum\ti\t30", "BestScore\ti\t900",
            "NewUser\ti\t1", "OldUserAcceptAward\ti\t0", "NewMoneySystem\ti\t1"))
        {
            Assert.True(EngineLoop.RunUntil(() => UserDataManager.Instance.UserSynchroizedType == UserSynchroizedType.SynchronizedFinish, 20f));
            // A few frames after the sync let the lobby labels refresh.
            EngineLoop.RunFrames(5);

            Assert.Equal("Ann", TestGame.Label("LoginPanel(Clone)/inputItem/inputLabel"));
            Assert.Equal("120", TestGame.Label("LoginPanel(Clone)/goldLabel"));
            Assert.Equal("30", TestGame.Label("LoginPanel(Clone)/diamondLabel"));
            Assert.Equal("Best:900", TestGame.Label("LoginPanel(Clone)/bestScore"));
            Assert.Equal("Bronze3", TestGame.Label("LoginPanel(Clone)/Container/qualifying/_segment"));
            // The user id the server handed out during the sync is saved locally.
            Assert.Equal(10001, PlayerPrefs.GetInt("userId"));
        }
    }

    [Fact]
    public void WithoutAServer_ANewPlayerIsTakenIntoTheGuidedOfflineGame()
    {
        using (new TestGame(false))
        {
            // With no server the game goes offline, the start panel does not stay up and a player
            // is created.
            Assert.True(EngineLoop.RunUntil(() => Singleton<GameValues>.Instance.OnNet == false && UIManager.GetUI(UIType.UI_Start) == null && GameValues.Instance.player != null, 20f));
            Assert.Equal(UserSynchroizedType.NoSynchronized, UserDataManager.Instance.UserSynchroizedType);
            Assert.Equal(EModeType.eOneUnlimited, GameLogic.ModeManager.getModeType());
        }
    }
}

public class SavedDataTests
{
    [Fact]
    public void TheOfflineAndOnlineBestScoresEachComeBackAfterARestart()
    {
        // Only the online best score is saved at the start; the offline one is set during the
        // test.
        using (new TestGame(false, "OnlineBestScore\ti\t700"))
        {
            EngineLoop.RunFrames(2);
            UserDataManager.Instance.setAIBestScore(500);
            // The scene is torn down but GAME_DATA_DIR still points at the same folder, so the new
            // UI Root starts over the same saved data, as a restart does.
            EngineLoop.Reset();
            new GameObject("UI Root", typeof(GameValues), typeof(GameStart));
            EngineLoop.RunFrames(2);

            Assert.Equal(500, UserDataManager.Instance.getAIBestScore());
            Assert.Equal(700, UserDataManager.Instance.OnlineBestScore);
        }
    }
}
