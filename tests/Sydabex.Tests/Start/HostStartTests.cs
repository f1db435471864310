using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Sydabex.Tests.Start
{
    /// <summary>The app as a person uses it: started by the host, driven by its typed commands.</summary>
    public class HostStartTests
    {
        [Fact]
        public void The_host_starts_the_app_which_migrates_a_new_database_shows_the_login_page_and_reuses_it_on_the_next_start()
        {
            var data = Path.Combine(Path.GetTempPath(), "sydabex-host-" + Guid.NewGuid());
            using (var host = new AppHost(data))
            {
                Assert.True(host.WaitFor("Page LoginView"), host.Output);
                Assert.Contains("TextEntryUsername", host.Output);
            }
            Assert.True(File.Exists(Path.Combine(data, "Sydabex.db3")));
            // A table of the test's own, added between the starts, is still there after the second one.
            var db = "Data Source=" + Path.Combine(data, "Sydabex.db3");
            using (var connection = new SqliteConnection(db))
            {
                connection.Open();
                new SqliteCommand("CREATE TABLE FirstStart (Id INTEGER)", connection).ExecuteNonQuery();
            }
            using (var host = new AppHost(data))
            {
                Assert.True(host.WaitFor("Page LoginView"), host.Output);
            }
            using (var connection = new SqliteConnection(db))
            {
                connection.Open();
                Assert.Equal(1L, new SqliteCommand("SELECT COUNT(*) FROM sqlite_master WHERE name = 'FirstStart'", connection).ExecuteScalar());
            }
        }
    }
}
