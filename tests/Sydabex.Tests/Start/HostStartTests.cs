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
    }
}
