/*
 * Provides the Entity Framework Core context for a SQLite file whose path and debug flag come from
 * the injected ISqLite. Every asynchronous save first runs UpdateSystemDates and then hands off to
 * the base save. Close shuts the connection when the caller is done with the context.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Sydabex.Database.Context;
using Sydabex.Database.Interfaces;
using Sydabex.Mobile.Synchronization.Storage.Extensions;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Context.Logger;

namespace Sydabex.Mobile.Synchronization.Storage.Persistance.Context
{
    public class SynchronizationContext : DatabaseContextBase<SynchronizationContext>
    {
        private readonly ISqLite _sqLite;

        public SynchronizationContext(ISqLite sqLite)
            : base()
        {
            // Must be assigned before ChangeTracker is touched below, because first access to
            // ChangeTracker initializes the context and calls OnConfiguring, which reads _sqLite.
            _sqLite = sqLite;
            // The sync moves children onto re-keyed parents and removes the old parents in the same save, so
            // deletes cascade (and orphans go) at save time, as EF Core did before 3.0, not at Remove.
            ChangeTracker.CascadeDeleteTiming = CascadeTiming.OnSaveChanges;
            ChangeTracker.DeleteOrphansTiming = CascadeTiming.OnSaveChanges;
        }

        public Task<int> SaveChangesAsync()
        {
            // Passes a default token, so this overload cannot be cancelled.
            return SaveChangesAsync(new CancellationToken());
        }

        public override async Task<int> SaveChangesAsync(CancellationToken cancellationToken)
        {
            // Runs before the base save so that any changes it makes to tracked entities are
            // written in that same save.
            this.UpdateSystemDates();

            try
            {
                return await base.SaveChangesAsync(cancellationToken);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder
                .UseSqlite($"Filename={_sqLite.DbPath}");

            // With debug on, queries are logged through a logger built from the database path, and
            // parameter values appear in that log.
            if (_sqLite.DbDebug)
            {
                optionsBuilder
                    .UseLoggerFactory(new EFCoreLoggerFactory(_sqLite.DbPath))
                    .EnableSensitiveDataLogging();
            }

            base.OnConfiguring(optionsBuilder);
        }

        protected override string ModelsLocationNamespace => "Sydabex.Mobile.Synchronization.Storage.Mapping";
        protected override System.Collections.Generic.List<string> QueryModelsLocationNamespaces => new System.Collections.Generic.List<string>
        {
            "Sydabex.Mobile.Synchronization.Storage.Views"
        };

        public void Close()
        {
            // Closes Connection from the base class first, then the connection that EF Core
            // manages.
            Connection.Close();
            this.Database.CloseConnection();
        }
    }
}
