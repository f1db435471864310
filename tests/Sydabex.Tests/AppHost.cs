using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Sydabex.Tests
{
    /// <summary>The app started by the host (stubs/Host) over a data folder, driven by its typed commands.</summary>
    internal sealed class AppHost : IDisposable
    {
        private readonly Process _process;
        private readonly StringBuilder _output = new StringBuilder();

        public AppHost(string data)
        {
            _process = Process.Start(new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Sydabex.Host.dll")}\" \"{data}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            });
            _process.OutputDataReceived += (sender, e) => { lock (_output) { _output.AppendLine(e.Data); } };
            _process.BeginOutputReadLine();
        }

        public string Output { get { lock (_output) { return _output.ToString(); } } }

        public void Send(string command) => _process.StandardInput.WriteLine(command);

        /// <summary>Asks for the page until it shows the text (the app works on its own thread meanwhile).</summary>
        public bool WaitFor(string text, int seconds = 120)
        {
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            var from = Output.Length;
            while (DateTime.UtcNow < deadline)
            {
                Send("page");
                Thread.Sleep(1000);
                if (Output.IndexOf(text, from, StringComparison.Ordinal) >= 0) return true;
            }
            return false;
        }

        public void Dispose()
        {
            Send("quit");
            if (!_process.WaitForExit(20000)) _process.Kill(true);
        }
    }
}
