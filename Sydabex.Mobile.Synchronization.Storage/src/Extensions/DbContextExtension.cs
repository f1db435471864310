using Microsoft.EntityFrameworkCore;

namespace Sydabex.Mobile.Synchronization.Storage.Extensions
{
    /// <summary>
    /// Extend the DbContext with new functionality.
    /// </summary>
    public static class DbContextExtension
    {
        /// <summary>
        /// Update the database context of the added entities with the system fields like [created on].
        /// </summary>
        /// <param name="context"><see cref="DbContext" />.</param>
        internal static void UpdateSystemDates(this DbContext context)
        {
            // Only entries already in the Added state are stamped, so this must run before
            // SaveChanges while the tracker still reports them as Added; modified entries keep
            // their dates.
            context.ChangeTracker
                .Entries()
                .SelectAdded()
                .UpdateNewEntities();
        }
    }
}
