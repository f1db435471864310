using System.Linq;
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.Context;
using Sydabex.Database.Interfaces;
using Xunit;

namespace Sydabex.Tests.Data
{
    public class DatabaseTests
    {
        [Fact]
        public void An_empty_file_is_created_and_migrated_and_a_second_start_reuses_it()
        {
            // The platform's ISqLite names the file in the data folder; some migrations open it themselves through it.
            var db = ProgramContainer.Container.GetInstance<ISqLite>();
            int applied;
            using (var context = new DatabaseContext(db))
            {
                applied = context.Database.GetAppliedMigrations().Count();
                Assert.Equal(context.Database.GetMigrations().Count(), applied);
                Assert.NotEqual(0, applied);
            }

            using (var context = new DatabaseContext(db))
            {
                Assert.Empty(context.Database.GetPendingMigrations());
                Assert.Equal(applied, context.Database.GetAppliedMigrations().Count());
            }
        }
    }
}
