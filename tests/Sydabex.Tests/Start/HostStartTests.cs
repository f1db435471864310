using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace Sydabex.Tests.Start
{
    public class HostStartTests
    {
        [Fact]
        public void The_host_starts_the_app_which_migrates_a_new_database_and_shows_the_login_page()
        {
            var data = Path.Combine(Path.GetTempPath(), "sydabex-host-" + Guid.NewGuid());
            var host = Path.Combine(AppContext.BaseDirectory, "Sydabex.Host.dll");
            var start = new ProcessStartInfo("dotnet", $"\"{host}\" \"{data}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            var output = new StringBuilder();
            using (var process = Process.Start(start))
            {
                process.OutputDataReceived += (sender, e) => { lock (output) { output.AppendLine(e.Data); } };
                process.BeginOutputReadLine();
                var deadline = DateTime.UtcNow.AddSeconds(120);
                while (DateTime.UtcNow < deadline && !output.ToString().Contains("Page LoginView"))
                {
                    process.StandardInput.WriteLine("page");
                    Thread.Sleep(2000);
                }
                process.StandardInput.WriteLine("quit");
                process.WaitForExit(20000);
            }

            var text = output.ToString();
            Assert.Contains("Page LoginView", text);
            Assert.Contains("TextEntryUsername", text);
            Assert.True(File.Exists(Path.Combine(data, "Sydabex.db3")));
        }
    }
}
