/*
 * Unit tests of two battle components built on bare game objects, driven by the test engine loop's
 * clock. The first checks that an enemy snaps to its first server position and then glides to
 * later ones; the second checks that the kill board keeps at most three lines and drops each after
 * three seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BattleTests
{
    [Fact]
    public void EnemyMove_StandsAtItsFirstServerPositionThenGlidesToTheNextFacingItsWay()
    {
        EngineLoop.Reset();
        EnemyMove enemy = new GameObject("Bot1").AddComponent<EnemyMove>();
        // The first target places the enemy at once.
        enemy.setTarget(new Vector3(5, 1, 0));
        Assert.Equal(new Vector3(5, 1, 0), enemy.transform.position);

        enemy.setTarget(new Vector3(5, 1, 6));
        EngineLoop.RunSeconds(0.25f);
        Vector3 halfway = enemy.transform.position;
        // After 0.25 seconds on a 6-unit move, z lies between 2 and 4 and the enemy faces +z.
        Assert.InRange(halfway.z, 2f, 4f);
        Assert.Equal(5f, halfway.x);
        Assert.True(Vector3.Distance(enemy.transform.forward, Vector3.forward) < 0.01f);

        EngineLoop.RunSeconds(1f);
        Assert.Equal(new Vector3(5, 1, 6), enemy.transform.position);
    }

    [Fact]
    public void KillBoardControl_ShowsTheLastThreeKillsEachForThreeSeconds()
    {
        EngineLoop.Reset();
        KillBoardControl board = new GameObject("killBoard").AddComponent<KillBoardControl>();
        board.label = new GameObject("label", typeof(UILabel)).GetComponent<UILabel>();

        board.addKillData(new List<KillBroadCast> { kill("A", "B"), kill("C", "D") });
        Assert.Equal("A击杀了B\nC击杀了D", board.label.text);
        EngineLoop.RunSeconds(1f);
        board.addKillData(new List<KillBroadCast> { kill("E", "F"), kill("G", "H") });
        // Adding two more to two makes four, so the oldest (A, B) is dropped.
        Assert.Equal("C击杀了D\nE击杀了F\nG击杀了H", board.label.text);

        EngineLoop.RunSeconds(2.5f);
        // At 3.5 seconds, C and D, shown since 0, have expired.
        Assert.Equal("E击杀了F\nG击杀了H", board.label.text);
        EngineLoop.RunSeconds(1f);
        // At 4.5 seconds, E, F, G and H, added at 1 second, have expired.
        Assert.Equal(string.Empty, board.label.text);
    }

    static KillBroadCast kill(string killer, string dead)
    {
        return new KillBroadCast { killerName = killer, deadName = dead };
    }
}
