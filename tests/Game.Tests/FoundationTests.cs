/*
 * Tests of NativeDataManager's saved data: the arena unlock hint and the daily gift-box count.
 * InFreshInstall runs each test against a new, empty data folder, which it selects through the
 * GAME_DATA_DIR environment variable.
 */
using System;
using System.IO;
using Xunit;

public class FoundationTests
{
    /// <summary>Runs the body with the saved data in a fresh folder, as a fresh install would.</summary>
    static void InFreshInstall(Action<string> body)
    {
        // The earlier value is kept so that the finally block restores it even when the body's
        // assertions throw; restoring a null value removes the variable again.
        string before = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        try
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
            body(dir);
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", before);
        }
    }

    [Fact]
    public void NativeData_ArenaHintShowsForAnUnlockedArenaUntilVisited()
    {
        NativeDataManager data = Singleton<NativeDataManager>.Instance;
        InFreshInstall(dir =>
        {
            Assert.False(data.getArenaUnlockRight(2));
            // The saved list has three unlocked entries followed by two locked ones; 2 gets the
            // hint, while 3 and 5 do not.
            data.saveArenaData("{\"arenaList\":[{\"unlock\":true},{\"unlock\":true},{\"unlock\":true},{\"unlock\":false},{\"unlock\":false}],\"heighFirstUnlock\":1}");
            Assert.True(data.getArenaUnlockRight(2));
            Assert.False(data.getArenaUnlockRight(3));
            Assert.False(data.getArenaUnlockRight(5));
            data.setNewArenaUnlock(2);
            Assert.False(data.getArenaUnlockRight(2));
        });
    }

    [Fact]
    public void NativeData_EachGiftBoxClickUsesOneOfTheDaysBoxes()
    {
        NativeDataManager data = Singleton<NativeDataManager>.Instance;
        InFreshInstall(dir =>
        {
            data.SetGiftBoxCountsDay(2);
            data.SetGiftBoxClick();
            Assert.Equal(1, data.GetGiftBoxCountsDay());
            data.SetGiftBoxClick();
            // Three clicks against two boxes leave the count at zero, not below it.
            data.SetGiftBoxClick();
            Assert.Equal(0, data.GetGiftBoxCountsDay());
        });
    }
}
