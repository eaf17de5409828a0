// Stand-in for the game server: listens on 127.0.0.1 and answers POST api/<TaskName> (the game's
// NetConfig.HttpTaskType names), serves GET cdn/<file>, and hands a WebSocket request to /battle to
// BattleSocket.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public sealed class GameServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly Api api;
    readonly string cdnDir = GameTables.Find("cdn");
    static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public GameServer(int port)
    {
        api = new Api(port);
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(Accept);
    }

    async Task Accept()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => Serve(context));
        }
    }

    void Serve(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath;
        if (path == "/battle" && context.Request.IsWebSocketRequest)
        {
            _ = BattleSocket.Handle(context);
            return;
        }
        var response = context.Response;
        try
        {
            if (path.StartsWith("/api/") && context.Request.HttpMethod == "POST")
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                JsonObject request = null;
                try { request = JsonNode.Parse(body) as JsonObject; } catch (Exception) { }
                JsonNode answer = api.Answer(path.Substring(5), request ?? new JsonObject());
                if (answer == null) response.StatusCode = 404;
                else Write(response, "application/json", Encoding.UTF8.GetBytes(answer.ToJsonString(plain)));
            }
            else if (path.StartsWith("/cdn/") && context.Request.HttpMethod == "GET")
            {
                string file = cdnDir == null ? null : Path.Combine(cdnDir, Path.GetFileName(path));
                if (file == null || !File.Exists(file)) response.StatusCode = 404;
                else Write(response, "text/plain; charset=utf-8", File.ReadAllBytes(file));
            }
            else response.StatusCode = 404;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            try { response.StatusCode = 500; } catch (Exception) { }
        }
        try { response.Close(); } catch (Exception) { }
    }

    static void Write(HttpListenerResponse response, string type, byte[] bytes)
    {
        response.StatusCode = 200;
        response.ContentType = type;
        response.ContentLength64 = bytes.Length;
        response.OutputStream.Write(bytes, 0, bytes.Length);
    }

    public void Dispose()
    {
        listener.Close();
    }
}
