// Stands in for the program's API and sign-in service: a small HTTP server for local runs and tests.
// Usage: ApiServer <port> <data.json>   (listens on http://127.0.0.1:<port>/ and http://localhost:<port>/)
// State: the JSON data file, read at start (sample: sample/data.json); its "minersFolder" and
// "filesFolder" are relative to the file. Every miner folder (<minersFolder>/<version>/...) is zipped
// at start (the zip holds the folder itself) into a temporary folder. JSON is camelCase.
// In-process (tests): Server.Start(port, dataFile) returns the Server: State (the data file's object,
// changes apply to the next request), AnalyticsCount, Routes ("METHOD /path" -> handler; a key ending
// in "*" matches by prefix; HEAD runs the GET handler without a body) and Stop().
// Routes:
//   GET  /api/v1/status          {api, url}: the file's "api" ("online"/"maintenance") and "maintenanceUrl"
//   GET  /api/v1/currencies      {data: currencies [{name, rate, pool}]}
//   GET  /api/v1/mining-bonuses  {data: miningBonuses [{currency, active}]}
//   GET  /api/v1/banners-news    {banners: {data: banners [{imageUrl, clickUrl}]}, news: {data: news [{body}]}}
//   GET  /api/v1/discord         {online: discordOnline}
//   GET  /api/v1/diagnostic      {enabled: diagnostic}
//   POST /api/v1/analytics       {event}: counted and logged; answers {count}
//   GET  /api/v1/analytics       {count}: the events posted so far
//   GET  /api/v1/update          {data: update {version, createdAt, changelog, url}}
//   GET  /api/v1/notifications   {data: notifications [{id, body}]}
//   GET  /api/v1/worker?username=U&machine=M   {data: {currentFundsBtc, currentFundsUsd}} of "workers"; 404 unknown
//   GET  /api/v1/me              {data: {email, username}} of the "users" entry whose token is the bearer token; 401 unknown
//   GET  /api/v1/campaigns       {data: campaigns}; 422 when X-App-Version is below "minimumCampaignVersion"
//                                (a campaign's "cooldownMinutes" in the file becomes "availableAt" = start + minutes)
//   GET  /api/v1/miners          {data: [{version, url, alternateUrls, checksum "sha256:<hex>", size}]}, one per miner folder
//   POST /api/v1/calculator      {devices: [{name, type, ram}], miners: [names]} -> {data: [{miner, adapterType, profit}]}:
//                                the "calculator" rates of the posted miners for the posted device types
//                                (profit = rate x devices of the type), most profitable first
//   GET|HEAD /files/<name>       a miner zip, else <filesFolder>/<name>; 404 otherwise
// Addresses in answers that start with "/files/" are made absolute on this server.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace ApiServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length != 2 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: ApiServer <port> <data.json>");
                Environment.Exit(2);
                return;
            }
            var server = Server.Start(port, args[1]);
            Console.WriteLine($"ApiServer on http://127.0.0.1:{port}/ (Ctrl+C or SIGTERM stops it)");
            var stopped = new ManualResetEventSlim();
            using var interrupt = PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; stopped.Set(); });
            using var terminate = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stopped.Set(); });
            stopped.Wait();
            server.Stop();
        }
    }

    public delegate Reply Handler(Request request);

    public class Request
    {
        public HttpListenerRequest Http { get; init; }
        public string Body { get; init; }
        public Server Server { get; init; }
        public JsonObject State => Server.State;
        public string Query(string name) => Http.QueryString[name];
        public JsonNode Json => JsonNode.Parse(Body);
        public string Bearer => Http.Headers["Authorization"] is string a && a.StartsWith("Bearer ") ? a.Substring(7) : null;
        public string Host => $"http://{Http.Url.Authority}";
    }

    public class Reply
    {
        public int Status { get; init; } = 200;
        public byte[] Body { get; init; } = Array.Empty<byte>();
        public string ContentType { get; init; } = "application/json";

        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static Reply Json(JsonNode value, int status = 200) =>
            new Reply { Status = status, Body = Encoding.UTF8.GetBytes(value?.ToJsonString(options) ?? "null") };

        public static Reply Code(int status) => Json(new JsonObject { ["status"] = status }, status);
    }

    public partial class Server
    {
        public JsonObject State { get; }
        public int AnalyticsCount { get; set; }
        public Dictionary<string, Handler> Routes { get; } = new Dictionary<string, Handler>();
        public string FilesFolder { get; }
        private readonly string zipFolder = Directory.CreateTempSubdirectory("apiserver").FullName;
        private readonly HttpListener listener = new HttpListener();

        private Server(int port, string dataFile)
        {
            State = JsonNode.Parse(File.ReadAllText(dataFile)).AsObject();
            string folder = Path.GetDirectoryName(Path.GetFullPath(dataFile));
            FilesFolder = Path.Combine(folder, (string)State["filesFolder"] ?? "files");
            foreach (JsonObject campaign in State["campaigns"]?.AsArray() ?? new JsonArray())
            {
                if (campaign["cooldownMinutes"] is JsonNode minutes)
                {
                    campaign["availableAt"] = DateTime.UtcNow.AddMinutes((double)minutes).ToString("o");
                    campaign.Remove("cooldownMinutes");
                }
            }
            State["miners"] = zipMiners(Path.Combine(folder, (string)State["minersFolder"] ?? "miners"));
            addRoutes();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Prefixes.Add($"http://localhost:{port}/");
        }

        public static Server Start(int port, string dataFile)
        {
            var server = new Server(port, dataFile);
            server.listener.Start();
            Task.Run(server.listen);
            return server;
        }

        public void Stop()
        {
            if (!listener.IsListening)
            {
                return;
            }
            listener.Close();
            Directory.Delete(zipFolder, true);
        }

        private JsonArray zipMiners(string minersFolder)
        {
            var miners = new JsonArray();
            foreach (string dir in Directory.GetDirectories(minersFolder).OrderBy(d => d))
            {
                string version = Path.GetFileName(dir), zip = Path.Combine(zipFolder, version + ".zip");
                ZipFile.CreateFromDirectory(dir, zip, CompressionLevel.Optimal, includeBaseDirectory: true);
                using var stream = File.OpenRead(zip);
                miners.Add(new JsonObject
                {
                    ["version"] = version,
                    ["url"] = $"/files/{version}.zip",
                    ["alternateUrls"] = new JsonArray(),
                    ["checksum"] = "sha256:" + Convert.ToHexString(SHA256.HashData(stream)).ToLowerInvariant(),
                    ["size"] = new FileInfo(zip).Length
                });
            }
            return miners;
        }

        private void addRoutes()
        {
            Routes["GET /api/v1/status"] = r => Reply.Json(new JsonObject { ["api"] = copy(r.State["api"]), ["url"] = copy(r.State["maintenanceUrl"]) });
            Routes["GET /api/v1/currencies"] = r => data(r.State["currencies"]);
            Routes["GET /api/v1/mining-bonuses"] = r => data(r.State["miningBonuses"]);
            Routes["GET /api/v1/banners-news"] = r => Reply.Json(new JsonObject
            {
                ["banners"] = new JsonObject { ["data"] = absolute(r.State["banners"], r) },
                ["news"] = new JsonObject { ["data"] = copy(r.State["news"]) }
            });
            Routes["GET /api/v1/discord"] = r => Reply.Json(new JsonObject { ["online"] = copy(r.State["discordOnline"]) });
            Routes["GET /api/v1/diagnostic"] = r => Reply.Json(new JsonObject { ["enabled"] = copy(r.State["diagnostic"]) });
            Routes["POST /api/v1/analytics"] = r =>
            {
                AnalyticsCount++;
                Console.WriteLine($"analytics event: {r.Json?["event"]}");
                return Reply.Json(new JsonObject { ["count"] = AnalyticsCount });
            };
            Routes["GET /api/v1/analytics"] = r => Reply.Json(new JsonObject { ["count"] = AnalyticsCount });
            Routes["GET /api/v1/update"] = r => data(r.State["update"]);
            Routes["GET /api/v1/notifications"] = r => data(r.State["notifications"]);
            Routes["GET /api/v1/worker"] = r =>
            {
                var worker = find(r.State["workers"], w => same(w["user"], r.Query("username")) && same(w["machine"], r.Query("machine")));
                return worker == null ? Reply.Code(404)
                    : data(new JsonObject { ["currentFundsBtc"] = copy(worker["fundsBtc"]), ["currentFundsUsd"] = copy(worker["fundsUsd"]) });
            };
            Routes["GET /api/v1/me"] = r =>
            {
                var user = r.Bearer == null ? null : find(r.State["users"], u => (string)u["token"] == r.Bearer);
                return user == null ? Reply.Code(401) : data(new JsonObject { ["email"] = copy(user["email"]), ["username"] = copy(user["username"]) });
            };
            Routes["GET /api/v1/campaigns"] = r =>
                compareVersions(r.Http.Headers["X-App-Version"], (string)r.State["minimumCampaignVersion"]) < 0 ? Reply.Code(422) : data(r.State["campaigns"]);
            Routes["GET /api/v1/miners"] = r => data(absolute(r.State["miners"], r));
            Routes["POST /api/v1/calculator"] = calculate;
            Routes["GET /files/*"] = r =>
            {
                string name = Path.GetFileName(r.Http.Url.AbsolutePath);
                string path = new[] { Path.Combine(zipFolder, name), Path.Combine(FilesFolder, name) }.FirstOrDefault(File.Exists);
                return path == null ? Reply.Code(404) : new Reply { Body = File.ReadAllBytes(path), ContentType = contentType(name) };
            };
            addSignInRoutes();
        }

        private static Reply calculate(Request r)
        {
            var body = r.Json;
            var types = body["devices"].AsArray().Select(d => ((string)d["type"]).ToLowerInvariant()).ToList();
            var miners = body["miners"].AsArray().Select(m => ((string)m).ToLowerInvariant()).ToHashSet();
            var ranked = (r.State["calculator"]?.AsArray() ?? new JsonArray())
                .Where(c => miners.Contains(((string)c["miner"]).ToLowerInvariant()) && types.Contains(((string)c["adapterType"]).ToLowerInvariant()))
                .Select(c => new { Miner = (string)c["miner"], AdapterType = (string)c["adapterType"],
                    Profit = (double)c["rate"] * types.Count(t => t == ((string)c["adapterType"]).ToLowerInvariant()) })
                .OrderByDescending(c => c.Profit)
                .Select(c => (JsonNode)new JsonObject { ["miner"] = c.Miner, ["adapterType"] = c.AdapterType, ["profit"] = c.Profit });
            return data(new JsonArray(ranked.ToArray()));
        }

        private async Task listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                _ = Task.Run(() => handle(context));
            }
        }

        private void handle(HttpListenerContext context)
        {
            var http = context.Request;
            string method = http.HttpMethod == "HEAD" ? "GET" : http.HttpMethod;
            string key = $"{method} {http.Url.AbsolutePath}";
            Reply reply;
            try
            {
                using var reader = new StreamReader(http.InputStream, Encoding.UTF8);
                var request = new Request { Http = http, Body = reader.ReadToEnd(), Server = this };
                Handler handler = Routes.GetValueOrDefault(key)
                    ?? Routes.Where(p => p.Key.EndsWith('*') && key.StartsWith(p.Key.TrimEnd('*'))).Select(p => p.Value).FirstOrDefault();
                lock (State)
                {
                    reply = handler == null ? Reply.Code(404) : handler(request);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{key}: {e}");
                reply = Reply.Json(new JsonObject { ["error"] = e.Message }, 500);
            }
            Console.WriteLine($"{http.HttpMethod} {http.Url.PathAndQuery} -> {reply.Status}");
            try
            {
                var response = context.Response;
                response.StatusCode = reply.Status;
                response.ContentType = reply.ContentType;
                response.ContentLength64 = reply.Body.Length;
                if (http.HttpMethod != "HEAD")
                {
                    response.OutputStream.Write(reply.Body);
                }
                response.Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{key}: {e.Message}");
            }
        }

        private static Reply data(JsonNode value) => Reply.Json(new JsonObject { ["data"] = copy(value) });

        private static JsonNode copy(JsonNode node) => node?.DeepClone();

        private static JsonObject find(JsonNode array, Func<JsonNode, bool> match) =>
            (JsonObject)(array?.AsArray() ?? new JsonArray()).FirstOrDefault(n => n != null && match(n));

        private static bool same(JsonNode value, string text) => string.Equals((string)value, text, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// A copy in which every string starting with "/files/" is an address on this server.
        /// </summary>
        private static JsonNode absolute(JsonNode node, Request r)
        {
            switch (node)
            {
                case JsonObject o:
                    return new JsonObject(o.Select(p => KeyValuePair.Create(p.Key, absolute(p.Value, r))));
                case JsonArray a:
                    return new JsonArray(a.Select(n => absolute(n, r)).ToArray());
                case JsonValue v when v.TryGetValue(out string s) && s.StartsWith("/files/"):
                    return r.Host + s;
                default:
                    return copy(node);
            }
        }

        /// <summary>
        /// Compares "a.b.c[.d][-suffix]" numerically; a missing or unreadable version is the lowest.
        /// </summary>
        private static int compareVersions(string a, string b)
        {
            static int[] parts(string v) => (v ?? "").Split('-', '+')[0].Split('.')
                .Select(p => int.TryParse(p, out int n) ? n : 0).Concat(new int[4]).Take(4).ToArray();
            if (string.IsNullOrWhiteSpace(a))
            {
                return -1;
            }
            return parts(a).Zip(parts(b), (x, y) => x.CompareTo(y)).FirstOrDefault(c => c != 0);
        }

        private static string contentType(string name) => Path.GetExtension(name) switch
        {
            ".zip" => "application/zip",
            ".png" => "image/png",
            _ => "application/octet-stream"
        };
    }
}
