/*
 * Maps ServiceMeasurement to its table and keeps eight properties in memory only.
 */
using MeasurementCommon.Domain.Models.ServiceCapabilities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace Measurement.Storage.Mapping.Measurements
{
    internal sealed class ServiceMeasurementMap : IEntityTypeConfiguration<ServiceMeasurement>
    {
        #region Methods

        public void Configure(EntityTypeBuilder<ServiceMeasurement> builder)
        {
            #region ToTable
            builder.ToTable("ServiceMeasurement");
            #endregion

            // None of these eight properties has a column, so values set on them are not saved and
            // come back as defaults when an entity is loaded.
            builder.Ignore(item => item.IsLocallyAdded).Ignore(item => item.CreatedOnUtc).Ignore(item => item.UpdatedOnUtc).Ignore(item => item.DoubleSubstitutionSequence).Ignore(item => item.ExcelFormName).Ignore(item => item.IsMetConnectionEnabled).Ignore(item => item.MeasurementPointOrder).Ignore(item => item.RepeatMeasurementAndCalculateHysteresis);
        }
        #endregion
    }
}
