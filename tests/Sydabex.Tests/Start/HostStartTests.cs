using System;
using System.IO;
using Xunit;

namespace Sydabex.Tests.Start
{
    /// <summary>The app as a person uses it: started by the host, driven by its typed commands.</summary>
    public class HostStartTests
    {
        [Fact]
        public void The_host_starts_the_app_which_migrates_a_new_database_and_shows_the_login_page()
        {
            var data = Path.Combine(Path.GetTempPath(), "sydabex-host-" + Guid.NewGuid());
            using (var host = new AppHost(data))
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
                using (var host = new AppHost(data))
                {
                    Assert.True(host.WaitFor("Page LoginView"), host.Output);
                    host.Send("type TextEntryUsername tech@demo.example");
                    host.Send("tap Next");
                    Assert.True(host.WaitFor("TextEntryPassword", 30), host.Output);
                    host.Send("type TextEntryPassword demo");
                    host.Send("tap Login");
                    Assert.True(host.WaitFor("Page ClientManagerView", 60), host.Output);
                    host.Send("tap ListView#1[0].Checkbox|Internal service orders");
                    host.Send("tap Proceed to synchronization");
                    Assert.True(host.WaitFor("ResultTextLabel (Label): \"Successful\"", 120), host.Output);
                    host.Send("tap SyncServiceOrderPopupSuccess|CancelButton");
                    Assert.True(host.WaitFor("SO-1001", 30), host.Output);
                    Assert.Contains("SO-1002", host.Output);
                }
            }
        }
    }
}
