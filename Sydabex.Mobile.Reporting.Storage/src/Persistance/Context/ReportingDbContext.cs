/*
 * Defines the Entity Framework Core context for the reporting store, opened on a SQLite file whose
 * path comes from the injected ISqLite. The overrides here only supply inputs to
 * DatabaseContextBase: the namespace of the mapping classes above, a views namespace, extra query
 * types, and custom keyless mappings. The file path is read when the context is configured, not
 * when it is constructed.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Sydabex.Database.Context;
using Sydabex.Database.Interfaces;
using Sydabex.Report.Views;
using Sydabex.Report.Datasets;
using Sydabex.Core.Shared.Reports.Views;
using Sydabex.Core.Lib;
using Sydabex.Core.Lib.Models.Attributes;
using Sydabex.Mobile.Reporting.Storage.Views;

namespace Sydabex.Mobile.Reporting.Storage.Persistance.Context
{
    public sealed class ReportingDbContext : DatabaseContextBase<ReportingDbContext>
    {
        /// <summary>
        /// Only DbPath is used, and only in OnConfiguring, so the path must be valid by the time
        /// the context first opens.
        /// </summary>
        private readonly ISqLite _sqLite;

        public ReportingDbContext(ISqLite sqLite)
        {
            this._sqLite = sqLite;
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Path to SQLite DB
            optionsBuilder.UseSqlite("Filename=" + this._sqLite.DbPath);

            base.OnConfiguring(optionsBuilder);
        }

        /// <summary>
        /// Lists query types registered alongside the views namespace; ServiceOrderReportView here
        /// also gets keyless settings in SetupCustomMappings.
        /// </summary>
        protected override List<Type> AdditionalQueryTypes()
        {
            return new List<Type>
            {
                typeof(EmployeeNameView),
                typeof(ServiceOrderItemChannelView),

                typeof(ServiceOrderReportView),
                typeof(AddressView),
                typeof(ReferenceStandardReport),
                typeof(AttributeFallbackView),

                typeof(MeasurementChartView),
                typeof(ServiceOrderItemFieldReport),
                typeof(ServiceOrderItemFieldView),
                typeof(ServiceOrderItemStatusHistoryView),

                typeof(ServiceOrderItemStatusHistoryReport),
                typeof(ReportVariantConditionView),
            };
        }

        /// <summary>
        /// Marks three view types as keyless and leaves the listed properties unmapped, so no
        /// column is expected for them. These settings run before the base mappings.
        /// </summary>
        protected override void SetupCustomMappings(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ServiceOrderReportView>().HasNoKey()
                .Ignore(prop => prop.InterestRate)
                .Ignore(prop => prop.GracePeriod);

            modelBuilder.Entity<MeasurementView>().HasNoKey()
                .Ignore(prop => prop.ShippingMethod);

            modelBuilder.Entity<MeasurementFieldReport>().HasNoKey()
                .Ignore(prop => prop.BatchFieldId)
                .Ignore(prop => prop.PointFieldId);

            base.SetupCustomMappings(modelBuilder);
        }

        /// <summary>
        /// Namespace holding the IEntityTypeConfiguration classes above.
        /// </summary>
        protected override string ModelsLocationNamespace
        {
            get { return "Sydabex.Mobile.Reporting.Storage.Mapping"; }
        }

        protected override List<string> QueryModelsLocationNamespaces
        {
            get { return new List<string>() { "Sydabex.Mobile.Reporting.Storage.Views" }; }
        }
    }
}
