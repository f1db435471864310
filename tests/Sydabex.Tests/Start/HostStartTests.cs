/*
 * Runs the host as a separate process over a temporary data folder and drives it with typed
 * commands, checking the printed page after each one. The first test starts the app twice on one
 * folder. A table the test adds itself between the two starts must survive, which shows that the
 * second start reuses the database file. The second test points the app at a TestServer through
 * preferences.json and then walks pairs of command and expected text through login,
 * synchronization and an order's copy options.
 */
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
                // Passing the host's output as the message shows what the app printed when the
                // login page never appears.
                Assert.True(host.WaitFor("Page LoginView"), host.Output);
                Assert.Contains("TextEntryUsername", host.Output);
            }
            // This check runs after Dispose, once the host has quit or been killed, so the
            // database file stays on disk.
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
                // SQLite's COUNT(*) comes back as a 64-bit integer, hence 1L.
                Assert.Equal(1L, new SqliteCommand("SELECT COUNT(*) FROM sqlite_master WHERE name = 'FirstStart'", connection).ExecuteScalar());
            }
        }

        [Fact]
        public void A_quoted_name_is_tapped_and_the_second_of_same_named_check_boxes_is_addressed_by_its_number()
        {
            var data = Path.Combine(Path.GetTempPath(), "sydabex-host-" + Guid.NewGuid());
            // The folder has to exist before preferences.json is written into it and before the
            // host starts.
            Directory.CreateDirectory(data);
            using var server = new TestServer();
            // DefaultPort is set to the test server's port, so the app synchronizes against that
            // server.
            File.WriteAllText(Path.Combine(data, "preferences.json"), "{\"DefaultPort\": \"" + server.Port + "\"}");
            using (var host = new AppHost(data))
            {
                Assert.True(host.WaitFor("TextEntryUsername"), host.Output);
                // Each command, then what the screen shows once it is done.
                foreach (var (command, shown) in new[]
                {
                    ("type TextEntryUsername tech@demo.example", "tech@demo.example"), ("tap Next", "TextEntryPassword"),
                    ("type TextEntryPassword demo", "Login (Button)"), ("tap Login", "Checkbox|Internal service orders"),
                    ("tap ListView#1[0].Checkbox|Internal service orders", "[ticked]"),
                    ("tap \"Proceed to synchronization\"", "SyncServiceOrderPopupSuccess|CancelButton"),
                    ("tap SyncServiceOrderPopupSuccess|CancelButton", "SO-1001 (Label)"), ("row OrdersListViewControl 1", "CopyOrderButton"),
                    // The copy's three options are all ItemSelector: the second, technician assignments, is unticked.
                    ("tap CopyOrderButton", "ItemSelector#2 (CircleCheckbox): (tappable) [ticked]"),
                    ("tap ItemSelector#2", "ItemSelector#2 (CircleCheckbox): (tappable)" + Environment.NewLine)
                })
                {
                    // Each WaitFor looks only at output printed after it starts, and keeps asking
                    // for the page, so text left over from an earlier step does not count. The
                    // last expected text ends in a line break, so it matches only the line without
                    // "[ticked]".
                    host.Send(command);
                    Assert.True(host.WaitFor(shown, 60), host.Output);
                }
            }
        }
    }
}
