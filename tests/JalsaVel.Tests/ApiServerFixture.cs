using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using JalsaVel.Session;

namespace JalsaVel.Tests
{
    /// <summary>
    /// The API stand-in on a free loopback port, with a copy of its sample folder, and the program
    /// pointed at it. State changes apply to the next request; Dispose stops the server.
    /// </summary>
    public sealed class ApiServerFixture : IDisposable
    {
        public ApiServer.Server Server { get; }
        public JsonObject State => Server.State;
        public int Port { get; }
        public string Folder { get; } = Directory.CreateTempSubdirectory("jalsavel-api").FullName;

        public ApiServerFixture()
        {
            TestEnv.Init();
            string sample = Path.Combine(AppContext.BaseDirectory, "sample");
            foreach (string file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(Folder, Path.GetRelativePath(sample, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = ApiServer.Server.Start(Port, Path.Combine(Folder, "data.json"));
            SessionManager.SessionStorage.Arguments.ApiUrl = "http://localhost";
            SessionManager.SessionStorage.Arguments.Port = Port.ToString();
        }

        public string Url(string path) => $"http://localhost:{Port}{path}";

        public void Dispose()
        {
            Server.Stop();
            Directory.Delete(Folder, true);
        }
    }
}
