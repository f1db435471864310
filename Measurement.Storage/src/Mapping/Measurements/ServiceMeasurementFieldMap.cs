/*
 * Maps ServiceMeasurementField to its table and excludes four properties. Because DataVersion is
 * one of them, updates here have no row-version concurrency check, unlike MeasurementSet and
 * MeasurementTool.
 */
using MeasurementCommon.Domain.Models.Measurements;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace Measurement.Storage.Mapping.Measurements
{
    internal sealed class ServiceMeasurementFieldMap : IEntityTypeConfiguration<ServiceMeasurementField>
    {
        #region Methods

        public void Configure(EntityTypeBuilder<ServiceMeasurementField> builder)
        {
            #region ToTable
            // All other properties map to columns named after them.
            builder.ToTable("ServiceMeasurementField");
            #endregion

            // The table has no row version, IsLocallyAdded, Calculated or Static column.
            builder.Ignore(item => item.DataVersion).Ignore(item => item.IsLocallyAdded).Ignore(item => item.Calculated).Ignore(item => item.Static);
        }
        #endregion
    }
}
