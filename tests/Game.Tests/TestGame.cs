using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// Starts the game as the host does, in a fresh scene with fresh saved data: the boot scene's
/// "UI Root" with GameValues and GameStart. Optionally with the server's stand-in on a free port.
/// </summary>
sealed class TestGame : IDisposable
{
    readonly GameServer server;

    /// <param name="prefs">Saved data to start with, as PlayerPrefs lines: key, type (i, f or s) and value, tab-separated.</param>
    public TestGame(bool withServer, params string[] prefs)
    {
        EngineLoop.Reset();
        UIManager.m_stack.Clear();
        UIManager.message_stack.Clear();
        GameLogic.ModeManager.setModeType(EModeType.eOneUnlimited);
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllLines(Path.Combine(dir, "playerprefs.txt"), prefs);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        int port = FreePort();
        if (withServer) server = new GameServer(port);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
        Root = new GameObject("UI Root", typeof(GameValues), typeof(GameStart));
    }

    public GameObject Root { get; }

    /// <summary>Saved data of a player who has played before: no guide, current money system.</summary>
    public static readonly string[] ReturningPlayer = { "NewUser\ti\t1", "OldUserAcceptAward\ti\t0", "NewMoneySystem\ti\t1" };

    public static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>The text of the active label at the path under the UI root, or null.</summary>
    public static string Label(string path)
    {
        GameObject go = GameObject.Find("UI Root/" + path);
        return go == null ? null : go.GetComponent<UILabel>().text;
    }

    /// <summary>A tap on the active object at the path under the UI root, as the host's click.</summary>
    public static void Click(string path)
    {
        GameObject go = GameObject.Find("UI Root/" + path);
        if (go == null) throw new InvalidOperationException("no active object at " + path);
        if (UICamera.onPress != null) { UICamera.onPress(go, true); UICamera.onPress(go, false); }
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The server goes away, as when the network does.</summary>
    public void StopServer() { server.Dispose(); }

    public void Dispose()
    {
        EngineLoop.Reset();
        server?.Dispose();
    }
}

/// <summary>The battle socket's times shortened for one test (a timed match's length, a bot falling every so often, the classic arena's fall), put back when disposed.</summary>
sealed class ShortMatch : IDisposable
{
    readonly long matchMs = BattleSocket.LimitedMatchMs, fallEveryMs = BattleSocket.HeroFallsEveryMs, playerFallsMs = BattleSocket.PlayerFallsAfterMs;

    public ShortMatch(long matchMs, long fallEveryMs, long playerFallsMs = 20000)
    {
        BattleSocket.LimitedMatchMs = matchMs;
        BattleSocket.HeroFallsEveryMs = fallEveryMs;
        BattleSocket.PlayerFallsAfterMs = playerFallsMs;
    }

    public void Dispose()
    {
        BattleSocket.LimitedMatchMs = matchMs;
        BattleSocket.HeroFallsEveryMs = fallEveryMs;
        BattleSocket.PlayerFallsAfterMs = playerFallsMs;
    }
}
