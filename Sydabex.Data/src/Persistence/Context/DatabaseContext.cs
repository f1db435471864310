/*
 * An Entity Framework Core context that stores its data in a SQLite file whose path comes from the
 * injected ISqLite, and that applies pending migrations as soon as it is constructed. Before each
 * async save it makes three passes over the change tracker. Modified entities get fresh update
 * times and keep their creation time. Deleted entities that opt in are written to a deletion log.
 * Added entities get a new UniqueId, the locally-added flag and both timestamps. Keyless view
 * types come from a fixed list plus a scan of the Sydabex.Data assembly, and SetupCustomMappings
 * marks several of them keyless and drops properties that are not columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Entities;
using Sydabex.Core.Entity;
using Sydabex.Core.Logging;
using Sydabex.Core.Lib.Measurements.ErrorCorrection;
using Sydabex.Core.Lib.Measurements.Tar;
using Sydabex.Core.Lib.Measurements.Uncertainty;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Models.Measurements.Init;
using Sydabex.Core.Lib.Models.OrderItems;
using Sydabex.Core.Lib.Models.Parts;
using Sydabex.Core.Lib.Models.ServiceTasks;
using Sydabex.Core.Lib.Models.Services;
using Sydabex.Core.Lib.Models.Uncertainties;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Model;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models;
using Sydabex.Core.Shared.Measurements.ToolRange;
using Sydabex.Core.Shared.Reports.Models;
using Sydabex.Core.Shared.Reports.Views;
using Sydabex.Core.Shared.Views;
using Sydabex.Core.Shared.Utils.StringPattern.Containers;
using Sydabex.Data.Views;
using Sydabex.Data.Views.ToolRange;
using Sydabex.Database.Context;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Commons;
using SQLitePCL;
using SimpleInjector;
using Sydabex.Core.DependencyInjection;

namespace Sydabex.Data.Persistence.Context
{
    /// <summary>
    /// The generic argument passes the context's own type to DatabaseContextBase, which supplies
    /// the model building and calls the overrides below.
    /// </summary>
    public sealed class DatabaseContext : DatabaseContextBase<DatabaseContext>
    {
        /// <summary>
        /// Supplies the database file path; it is read in OnConfiguring, so it must be set before
        /// anything touches Database.
        /// </summary>
        private readonly ISqLite _sqLite;
        /// <summary>
        /// The logger is resolved through the static DependencyResolver only when Value is first
        /// read, not while the context is being built.
        /// </summary>
        private Lazy<ILoggingUtils> LazyLoggingUtils { get; }

        public DatabaseContext(ISqLite sqLite)
        {
            _sqLite = sqLite;
            LazyLoggingUtils = new Lazy<ILoggingUtils>(() => DependencyResolver.Resolve<ILoggingUtils>());

            // Migrate configures the context, which runs OnConfiguring and reads _sqLite, so the
            // assignment above must come first; creating a context therefore opens the file and
            // applies any pending migrations.
            Database.Migrate();
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Initializes the SQLitePCL native provider before the SQLite provider is used; it
            // runs every time options are configured.
            Batteries.Init();
            optionsBuilder.UseSqlite($"Filename={_sqLite.DbPath}");
        }

        /// <summary>
        /// The three passes run in a fixed order: modified, deleted, then added. The deletion log
        /// rows are added before the last pass, so that pass also handles them if they derive from
        /// BaseEntity.
        /// </summary>
        public override Task<int> SaveChangesAsync(CancellationToken cancellationToken = new CancellationToken())
        {
            // Entries whose entity is not a BaseEntity become null through the as-cast and are
            // skipped.
            foreach (var item in ChangeTracker.Entries().Where(item => item.State == EntityState.Modified).Select(item => item.Entity as BaseEntity).Where(item => item != null))
            {
                // Only entities that implement ILocallyAdded and have IsLocallyAdded false are
                // flagged dirty. The cast requires a BaseEntity<int> and throws
                // InvalidCastException for any other key type.
                if (item is ILocallyAdded locallyAddedItem && !locallyAddedItem.IsLocallyAdded)
                {
                    ((BaseEntity<int>)item).IsDirty = true;
                }

                if (item is IUpdatedOnUtc updatedOnUtc)
                {
                    // Each modified entity reads DateTime.UtcNow separately, so entities saved
                    // together can get slightly different times.
                    updatedOnUtc.UpdatedOnUtc = DateTime.UtcNow;
                }
                // CreatedOnUtc is not written on modification, so after an edit it keeps the
                // original creation time.
                if (item is ICreatedOnUtc createdOnUtc)
                {
                    // Setting IsModified to false keeps any in-memory change to CreatedOnUtc out
                    // of the UPDATE statement.
                    Entry(item).Property(nameof(ICreatedOnUtc.CreatedOnUtc)).IsModified = false;
                }
            }

            // Selects deleted entries whose CLR type implements ILogDeleted, leaving out entities
            // whose IsLocallyAdded is true, so those are removed without any log row.
            var entities = ChangeTracker.Entries()
                .Where(item => item.State == EntityState.Deleted)
                .Where(item => typeof(ILogDeleted).IsAssignableFrom(item.Metadata.ClrType))
                .Where(item => !(item.Entity is ILocallyAdded locallyAdded && locallyAdded.IsLocallyAdded))
                .Select(item => item.Entity as BaseEntity)
                .Where(item => item != null)
                .ToArray();

            if (entities.Any())
            {
                foreach (var entity in entities)
                {
                    // Each qualifying entity adds exactly one DeletedEntityLookup row, built from
                    // its own GetDeleteInfo, and that row is saved in the same call.
                    var entry = DeletedEntityLookup.CreateLogEntry(((ILogDeleted)entity).GetDeleteInfo());
                    Set<DeletedEntityLookup>().Add(entry);
                }
            }

            // Any UniqueId the caller set on a new entity is replaced here with a fresh Guid,
            // using the same BaseEntity<int> cast as above.
            foreach (var item in ChangeTracker.Entries()
                .Where(item => item.State == EntityState.Added)
                .Select(item => item.Entity as BaseEntity)
                .Where(item => item != null))
            {
                ((BaseEntity<int>)item).UniqueId = Guid.NewGuid();
                if (item is ILocallyAdded localAdd)
                {
                    // Because this flag is set at insert time, later saves of the same entity skip
                    // the dirty flag in the modified pass and the log row in the deleted pass.
                    localAdd.IsLocallyAdded = true;
                }
                if (item is ICreatedOnUtc createdOnUtc)
                {
                    // CreatedOnUtc and UpdatedOnUtc are taken from two separate UtcNow reads, so
                    // they can differ by a few ticks.
                    createdOnUtc.CreatedOnUtc = DateTime.UtcNow;
                }
                if (item is IUpdatedOnUtc updatedOnUtc)
                {
                    updatedOnUtc.UpdatedOnUtc = DateTime.UtcNow;
                }
            }

            // The base save runs only after all stamping is done, so the new values go into the
            // same INSERT, UPDATE and DELETE statements.
            return base.SaveChangesAsync(cancellationToken);
        }

        /// <summary>
        /// Query types listed explicitly come first, followed by those found by scanning the
        /// Sydabex.Data assembly.
        /// </summary>
        protected override List<Type> AdditionalQueryTypes()
        {
            var additionalViews = GetPclQueryViewTypes();
            additionalViews.AddRange(GetQueryViewTypes());
            return additionalViews;
        }

        protected override void SetupCustomMappings(ModelBuilder modelBuilder)
        {
            // These view types have no primary key, and each Ignore removes a property that has no
            // matching column in the query results.
            modelBuilder.Entity<SelectIdsView>().HasNoKey();
            modelBuilder.Entity<MeasurementBatchModel>().HasNoKey()
                .Ignore(item => item.MeasurementSets)
                .Ignore(item => item.SandboxCondition);

            modelBuilder.Entity<UncertaintyComponentView>().HasNoKey()
                .Ignore(item => item.ComponentValues)
                .Ignore(item => item.UncertaintyRepresentation);

            modelBuilder.Entity<Sydabex.Data.Views.Orders.ItemParts.ServiceOrderItemPartView>().HasNoKey()
                .Ignore(item => item.TotalPrice)
                .Ignore(item => item.Subtotal)
                .Ignore(item => item.DiscountPrice);

            modelBuilder.Entity<ServiceOrderItemPartDeliveryView>().HasNoKey()
                .Ignore(item => item.ServiceOrderId)
                .Ignore(item => item.Name);

            modelBuilder.Entity<AssetSummaryReport>().HasNoKey()
                .Ignore(item => item.EquipmentId)
                .Ignore(item => item.LegacyIdentifier)
                .Ignore(item => item.PartNumber)
                .Ignore(item => item.DisplayPartNumber)
                .Ignore(item => item.Station)
                .Ignore(item => item.Room)
                .Ignore(item => item.Class)
                .Ignore(item => item.Condition)
                .Ignore(item => item.Criticality)
                .Ignore(item => item.AssetPool)
                .Ignore(item => item.NextSegmentName);

            modelBuilder.Entity<Sydabex.Core.Lib.Measurements.MeasurementForm.ApplySpecificationView>().HasNoKey()
                .Ignore(item => item.ApplySpecificationToleranceViews);
            
            modelBuilder.Entity<Sydabex.Core.Lib.Measurements.MeasurementForm.MeasurementPointView>().HasNoKey();
            modelBuilder.Entity<Sydabex.Core.Shared.Models.Measurements.MeasurementFormInfo>().HasNoKey()
                .Ignore(item => item.MeasurementFormTolerances)
                .Ignore(item => item.MeanValueConversionRule)
                .Ignore(item => item.StandardDeviationConversionRule)
                .Ignore(item => item.CoefficientOfVariationConversionRule)
                .Ignore(item => item.TolConversionRule)
                .Ignore(item => item.TurConversionRule)
                .Ignore(item => item.TarConversionRule)
                .Ignore(item => item.ToolRangeIds)
                .Ignore(item => item.ReadingConversionRule);

            // The base mappings run after the custom ones above.
            base.SetupCustomMappings(modelBuilder);
        }

        private static IEnumerable<Type> GetQueryViewTypes()
        {
            // Loads the assembly by name and keeps its public classes that implement an interface
            // whose simple name equals IQueryView's, so an interface with that name in another
            // namespace also matches.
            return Assembly.Load(new AssemblyName("Sydabex.Data")).ExportedTypes
                .Where(item => item.IsClass)
                .Where(item => item.GetTypeInfo().ImplementedInterfaces.Any(c => c.Name == typeof(IQueryView).Name));
        }

        private static List<Type> GetPclQueryViewTypes()
        {
            // A fresh list is built on each call, so AdditionalQueryTypes can append the scanned
            // types to it without changing shared state.
            return new List<Type>
            {
                typeof(ToolRangeSelectorView),
                typeof(MeasurementStandardView),
                typeof(ErrorCorrectionRule),
                typeof(ToolRangeAccuracyFieldsView),
                typeof(MeasurementToolView),
                typeof(ReportVariantConditionView),
                typeof(ServiceTaskPricingView),
                typeof(ServiceTaskView),
                typeof(EmployeeToolSelectionView),
                typeof(AuxiliaryToolSelectionView),
                typeof(MeasurementBatchResultView),
                typeof(MeasurementBatchModel),
                typeof(Sydabex.Core.Lib.Measurements.MeasurementForm.MeasurementPointToleranceView),
                typeof(MeasurementPointToleranceModel),
                typeof(MeasurementPointToolAccuracyView),
                typeof(MeasurementFormModel),
                typeof(MeasurementModel),
                typeof(Sydabex.Core.Lib.Measurements.DecimalPlaces.MeasurementDecimalPlacesView),
                typeof(CmcView),
                typeof(ServiceOrderItemPartDeliveryView),
                typeof(ServiceOrderItemPartView),
                typeof(ServiceOrderPartView),
                typeof(OrderItemTaskPricingView),
                typeof(OrderTaskPriceView),
                typeof(NextServiceDateView),
                typeof(ServiceMeasurementSettingsView),
                typeof(ServiceParameterSettingsView),
                typeof(UncertaintyBudgetView),
                typeof(UncertaintyComponentView),
                typeof(VariableNameModel),
                typeof(ComponentValue),
                typeof(SpecificationModel),
                typeof(AssetSummaryReport),
                typeof(ServiceOrderItemResultView),
                typeof(OrderItemConfigurationView),
                typeof(OrderItemChannelsView),
                typeof(OrderItemAttributesView),
                typeof(ToolPreferenceSelectionView),
                typeof(MeasurementConversionRule),
                typeof(ReadingConversionRule),
                typeof(Sydabex.Core.Lib.Measurements.MeasurementForm.MeasurementPointView)
            };
        }
        /// <summary>
        /// Hides the base Set and limits the type argument to BaseEntity, so calls on this class,
        /// including the one in SaveChangesAsync, are checked against that constraint.
        /// </summary>
        public DbSet<TEntity> Set<TEntity>() where TEntity : BaseEntity
        {
            return base.Set<TEntity>();
        }

        public Task<int> CompleteAsync()
        {
            // Uses the default cancellation token and goes through the overridden save, so all the
            // stamping passes apply.
            return SaveChangesAsync();
        }

        /// <summary>
        /// Calls Set on every read instead of caching a DbSet field.
        /// </summary>
        public DbSet<Sydabex.Entities.Assets.AssetVendor> AssetVendors => Set<Sydabex.Entities.Assets.AssetVendor>();

        public DbSet<Sydabex.Entities.Measurements.MeasurementBatch> MeasurementBatches => Set<Sydabex.Entities.Measurements.MeasurementBatch>();

        /// <summary>
        /// The namespace name handed to the base class for the mapping classes.
        /// </summary>
        protected override string ModelsLocationNamespace => "Sydabex.Data.Mappings";
    }
}
