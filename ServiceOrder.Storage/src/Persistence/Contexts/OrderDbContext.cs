/*
 * Entity Framework Core context over a local SQLite file, with Dapper set up to turn SQLite's
 * 64-bit integers into int. SaveChangesAsync wraps the base save: modified rows are flagged and
 * time-stamped, deleted rows are captured as descriptors, and added rows get a Guid and
 * IsLocallyAdded. After the write succeeds, one DeletedItemEvent goes to IEventPublisher. Only
 * entities that derive from BaseServiceOrderCommonEntity<int> take part, and Int32Handler is the
 * Dapper converter for int.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Dapper;
using Sydabex.Core.Entities;
using Sydabex.Core.Events;
using Sydabex.Database.Context;
using Sydabex.Database.Interfaces;
using Sydabex.Services.Descriptors.Common;
using Sydabex.Services.Events.Commons;
using ServiceOrderCommon.Domain.Models;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;
using ServiceOrderCommon.Domain.Models.Agreements;
using ServiceOrderCommon.Domain.Models.Catalog;
using ServiceOrderCommon.Domain.Models.Schedules;
using ServiceOrderCommon.Domain.Models.Pricing;


namespace ServiceOrder.Storage.Persistence.Contexts
{
    public class OrderDbContext : DatabaseContextBase<OrderDbContext>
    {
        /// <summary>
        /// Supplies DbPath, the SQLite file this context opens.
        /// </summary>
        private readonly ISqLite _sqLite;
        /// <summary>
        /// Receives the DeletedItemEvent after a save that removed rows.
        /// </summary>
        private readonly IEventPublisher _eventPublisher;

        #region DbSets
        public DbSet<Product> Products { get; set; }
        public DbSet<ProductPart> ProductParts { get; set; }
        public DbSet<ProductAttribute> ProductAttributes { get; set; }
        public DbSet<ServicePricingSite> ServicePricingSites { get; set; }
        #endregion

        /// <summary>
        /// No options are passed in, so the provider and connection are chosen in OnConfiguring.
        /// </summary>
        public OrderDbContext(ISqLite sqLite, IEventPublisher eventPublisher) { _sqLite = sqLite; _eventPublisher = eventPublisher; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite("Filename=" + _sqLite.DbPath);

            //dapper type handlers as its needed to work with sqlite to return the right type
            SqlMapper.RemoveTypeMap(typeof(int));
            SqlMapper.RemoveTypeMap(typeof(int?));
            // These Dapper settings are static, so they apply to every Dapper query in the process
            // and are redone each time a context is configured; the int and int? maps are removed
            // first so this handler does the conversion.
            SqlMapper.AddTypeHandlerImpl(typeof(int), new Int32Handler(), true);
            base.OnConfiguring(optionsBuilder);
        }

        /// <summary>
        /// Step order matters: edited rows are stamped first, deletions are published after the
        /// write, and added rows get ids last.
        /// </summary>
        public override async Task<int> SaveChangesAsync(CancellationToken cancellationToken = default)
        {
            // The as-cast and null filter skip any tracked entity that is not a
            // BaseServiceOrderCommonEntity<int>.
            foreach (var dirtyItem in ChangeTracker.Entries().Where(item => item.State == EntityState.Modified).Select(item => item.Entity as BaseServiceOrderCommonEntity<int>).Where(item => item != null))
            {
                // Rows already marked IsLocallyAdded keep their IsDirty value; every other
                // modified row gets IsDirty set.
                if (!dirtyItem.IsLocallyAdded)
                {
                    dirtyItem.IsDirty = true;
                }
                if (dirtyItem is IUpdatedOnUtc updatedOnUtc)
                {
                    updatedOnUtc.UpdatedOnUtc = DateTime.UtcNow;
                }
                // The created time is only filled in when it has not been set yet.
                if (dirtyItem is ICreatedOnUtc createdOnUtc && createdOnUtc.CreatedOnUtc == default)
                {
                    createdOnUtc.CreatedOnUtc = DateTime.UtcNow;
                }
            }

            // Deleted entries must be collected before the base save, which detaches them from the
            // ChangeTracker; deletions of locally added rows are left out.
            var deletedItems = ChangeTracker.Entries().Where(item => item.State == EntityState.Deleted)
                .Where(item => (item.Entity as BaseServiceOrderCommonEntity<int>)?.IsLocallyAdded != true)
                .Select(item => item.Entity as BaseServiceOrderCommonEntity<int>)
                .Where(item => item != null).ToArray();

            // The event is published only after the write has succeeded.
            var deletedItemDes = deletedItems.Select(item => new DeletedItemDescriptor(item.GetType().Name, item.Id)).ToList();

            // Stamping added rows here means the next save's modified pass will not set IsDirty on
            // them.
            foreach (var item in ChangeTracker.Entries().Where(item => item.State == EntityState.Added)
                         .Select(item => item.Entity as BaseServiceOrderCommonEntity<int>)
                         .Where(item => item != null))
            {
                item.UniqueId = Guid.NewGuid();
                item.IsLocallyAdded = true;
            }

            var result = await base.SaveChangesAsync(cancellationToken);
            // One event carries every descriptor from this save; if only locally added rows were
            // deleted, nothing is sent.
            if (deletedItems.Any())
            {
                await _eventPublisher.PublishAsync(new DeletedItemEvent(deletedItemDes));
            }

            return result;
        }

        /// <summary>
        /// All the map classes in the Mapping files, such as SegmentEmployeeMap, sit under this
        /// namespace prefix.
        /// </summary>
        protected override string ModelsLocationNamespace => "ServiceOrder.Storage.Mapping";

        protected override void SetupCustomMappings(ModelBuilder modelBuilder)
        {
            // These tables have no IsLocallyAdded, CreatedOnUtc or UpdatedOnUtc column.
            modelBuilder.Entity<ServiceOrderCommon.Domain.Models.Common.Attribute>().Ignore(item => item.IsLocallyAdded);
            modelBuilder.Entity<Classification>().Ignore(item => item.IsLocallyAdded).Ignore(item => item.CreatedOnUtc).Ignore(item => item.UpdatedOnUtc);
        }
    }

    /// <summary>
    /// Dapper converter for int that narrows the 64-bit integers SQLite returns.
    /// </summary>
    internal class Int32Handler : SqlMapper.ITypeHandler
    {
        public object Parse(Type destinationType, object value)
        {
            // A NULL column becomes 0, not null, even when the target is int?.
            if (value == DBNull.Value)
            {
                return 0;
            }

            // The value is unboxed as long, and zero returns early before the type checks.
            if ((long)value == 0)
            {
                return 0;
            }

            // Conversion goes through text: 42L gives "42", then 42; 3000000000L does not fit an
            // int, so TryParse fails and 0 is returned.
            if (destinationType == typeof(int))
            {
                int.TryParse(value.ToString(), out var result);
                return result;
            }

            // int? gets the same parsed int, so a failed parse gives 0 rather than null.
            if (destinationType == typeof(int?))
            {
                int.TryParse(value.ToString(), out var result);
                return result;
            }

            // Takes the same text route, so 5L becomes 5m.
            if (destinationType == typeof(decimal))
            {
                decimal.TryParse(value.ToString(), out var result);
                return result;
            }

            // Any other target type gets the raw value back.
            return value;
        }

        public void SetValue(IDbDataParameter parameter, object? value)
        {
            // Null is written as DBNull; a non-integer value is written as 0.
            int.TryParse(value?.ToString(), out var output);

            // The parsed output is used only for non-null values; 5000000000L cannot parse and is
            // sent as 0.
            parameter.Value = value == null || value is DBNull ? DBNull.Value : output;
        }
    }
}
