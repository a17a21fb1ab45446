// Stand-in for the game's servers, listening on 127.0.0.1 only: the config server (the files under
// serverlocal/, where "$SERVER" stands for this server's address), the server time, gift-code exchange
// (codes.json, each code once), score upload over HTTP, and the score socket (one line "code JSON" each way).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Web;

public sealed class GameServers : IDisposable
{
    private static readonly string Data = AppContext.BaseDirectory;
    private readonly HttpListener _http = new HttpListener();
    private readonly TcpListener _socket = new TcpListener(IPAddress.Loopback, 0);
    private readonly Dictionary<string, Dictionary<string, string>> _codes;
    private readonly Dictionary<string, int> _webScores = new Dictionary<string, int>();
    private readonly Dictionary<string, int> _socketScores = new Dictionary<string, int>();

    /// <summary>The HTTP server's address, such as http://127.0.0.1:5000.</summary>
    public string Url { get; }
    public int SocketPort { get { return ((IPEndPoint)_socket.LocalEndpoint).Port; } }

    public GameServers()
    {
        _codes = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(Path.Combine(Data, "codes.json")));
        _socket.Start();
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        _http.Prefixes.Add(Url + "/");
        _http.Start();
        Task.Run(ServeHttp);
        Task.Run(ServeSocket);
    }

    private async Task ServeHttp()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = await _http.GetContextAsync(); }
            catch (Exception) { return; }
            try
            {
                byte[] body = Answer(context.Request);
                context.Response.StatusCode = body == null ? 404 : 200;
                context.Response.OutputStream.Write(body ?? new byte[0]);
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                Console.WriteLine("[server] " + e.Message);
            }
            context.Response.Close();
        }
    }

    private byte[] Answer(HttpListenerRequest request)
    {
        string path = request.Url.AbsolutePath;
        if (path.StartsWith("/serverlocal/"))
        {
            string file = Path.Combine(Data, path.Substring(1));
            if (!File.Exists(file)) return null;
            return file.EndsWith(".json") ? Encoding.UTF8.GetBytes(File.ReadAllText(file).Replace("$SERVER", Url)) : File.ReadAllBytes(file);
        }
        if (path == "/time")
            return Encoding.UTF8.GetBytes(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        if (path == "/exchange")
            return Encoding.UTF8.GetBytes(Exchange(HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd())["code"]));
        if (path == "/score")
        {
            JsonObject rank = Rank(_webScores, request.QueryString["mac"], int.Parse(request.QueryString["score"]));
            rank["ret"] = "0";
            return Encoding.UTF8.GetBytes(rank.ToJsonString());
        }
        return null;
    }

    /// <summary>A known code answers errorcode "0" with its reward, once; any other answers "1".</summary>
    private string Exchange(string code)
    {
        lock (_codes)
        {
            Dictionary<string, string> reward;
            if (code == null || !_codes.Remove(code, out reward))
                return "{\"errorcode\":\"1\"}";
            return new JsonObject { ["errorcode"] = "0", ["reward_type"] = reward["reward_type"], ["reward_num"] = reward["reward_num"] }.ToJsonString();
        }
    }

    /// <summary>
    /// Keeps the player's best score in that server's table; rank is one plus the players with a better one, percent the share of
    /// the other players with a worse one (all of them when there are no others).
    /// </summary>
    private static JsonObject Rank(Dictionary<string, int> scores, string mac, int score)
    {
        lock (scores)
        {
            int best;
            scores[mac] = scores.TryGetValue(mac, out best) ? Math.Max(best, score) : score;
            best = scores[mac];
            int others = scores.Count - 1;
            return new JsonObject
            {
                ["rank"] = 1 + scores.Values.Count(s => s > best),
                ["percent"] = others == 0 ? 100 : 100 * scores.Values.Count(s => s < best) / others,
            };
        }
    }

    private async Task ServeSocket()
    {
        while (true)
        {
            TcpClient client;
            try { client = await _socket.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => ServeClient(client));
        }
    }

    private void ServeClient(TcpClient client)
    {
        using (client)
        {
            var reader = new StreamReader(client.GetStream());
            var writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
            for (string line; (line = reader.ReadLine()) != null;)
            {
                string[] parts = line.Split(' ', 2);
                JsonNode request = JsonNode.Parse(parts[1]);
                writer.WriteLine(parts[0] + " " + Rank(_socketScores, (string)request["mac"], (int)request["newscore"]).ToJsonString());
            }
        }
    }

    public void Dispose()
    {
        _http.Stop();
        _socket.Stop();
    }
}
