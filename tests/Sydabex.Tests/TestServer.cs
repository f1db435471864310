using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Sydabex.Tests
{
    /// <summary>The server replacement (stubs/SyncServer) on a free loopback port, over a fresh data folder with the seed.</summary>
    internal sealed class TestServer : IDisposable
    {
        private readonly Process _process;

        public int Port { get; }
        public string Data { get; } = Path.Combine(Path.GetTempPath(), "sydabex-server-" + Guid.NewGuid());

        /// <param name="arguments">More server options (a later --seed replaces the seed set).</param>
        public TestServer(string arguments = "")
        {
            Port = FreePort();
            var project = Project();
            _process = Process.Start(new ProcessStartInfo("dotnet",
                $"run --no-build --project \"{project}\" -- --urls http://127.0.0.1:{Port} --data \"{Data}\" --seed \"{project}/seed\" {arguments}")
            { UseShellExecute = false, RedirectStandardOutput = true });
            _process.BeginOutputReadLine(); // read and dropped, so that a full pipe never stops the server
            for (var i = 0; i < 120 && !Listening(); i++)
            {
                Thread.Sleep(500);
            }
        }

        /// <summary>A loopback port nothing listens on now.</summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static string Project([CallerFilePath] string here = null) =>
            Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "../../stubs/SyncServer"));

        private bool Listening()
        {
            try
            {
                using (new TcpClient("127.0.0.1", Port)) return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public void Dispose() => _process.Kill(true);
    }
}
