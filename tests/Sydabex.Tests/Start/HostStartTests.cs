using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace Sydabex.Tests.Start
{
    /// <summary>The app as a person uses it: started by the host, driven by its typed commands.</summary>
    public class HostStartTests
    {
        private sealed class Host : IDisposable
        {
            private readonly Process _process;
            private readonly StringBuilder _output = new StringBuilder();

            public Host(string data)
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

        [Fact]
        public void The_host_starts_the_app_which_migrates_a_new_database_and_shows_the_login_page()
        {
            var data = Path.Combine(Path.GetTempPath(), "sydabex-host-" + Guid.NewGuid());
            using (var host = new Host(data))
            {
                Assert.True(host.WaitFor("Page LoginView"), host.Output);
                Assert.Contains("TextEntryUsername", host.Output);
            }
            Assert.True(File.Exists(Path.Combine(data, "Sydabex.db3")));
        }

        [Fact]
        public void The_seed_employee_logs_in_chooses_the_internal_orders_synchronizes_and_sees_them()
        {
            using (var server = new TestServer())
            {
                var data = Path.Combine(Path.GetTempPath(), "sydabex-host-" + Guid.NewGuid());
                Directory.CreateDirectory(data);
                File.WriteAllText(Path.Combine(data, "preferences.json"), "{\"DefaultPort\":\"" + server.Port + "\"}");
                using (var host = new Host(data))
                {
                    Assert.True(host.WaitFor("Page LoginView"), host.Output);
                    host.Send("type TextEntryUsername tech@demo.example");
                    host.Send("tap Next");
                    Assert.True(host.WaitFor("TextEntryPassword", 30), host.Output);
                    host.Send("type TextEntryPassword demo");
                    host.Send("tap Login");
                    Assert.True(host.WaitFor("Page ClientManagerView", 60), host.Output);
                    host.Send("tap ListView#1[0].Checkbox|Internal service orders");
                    host.Send("tap Synchronization");
                    Assert.True(host.WaitFor("ResultTextLabel (Label): \"Successful\"", 120), host.Output);
                    host.Send("tap SyncServiceOrderPopupSuccess|CancelButton");
                    Assert.True(host.WaitFor("SO-1001", 30), host.Output);
                    Assert.Contains("SO-1002", host.Output);
                }
            }
        }
    }
}
