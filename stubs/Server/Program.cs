// Stand-in for the game server: `dotnet run --project stubs/Server [port]` (default 8090).
using System;
using System.Threading;

public static class Program
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
        using (new GameServer(port))
        {
            Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
