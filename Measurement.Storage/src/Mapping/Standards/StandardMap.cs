/*
 * Configures Entity Framework Core to store the Standard entity in the Standard table, keeping its
 * local-add flag and update audit fields out of the stored columns.
 */
using MeasurementCommon.Domain.Models.Standards;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Standards
{
    internal class StandardMap : IEntityTypeConfiguration<Standard>
    {
        /// <summary>
        /// Ignored properties get no column, so a Standard loaded from the database carries default
        /// values for UpdatedBy, UpdatedById and UpdatedOn.
        /// </summary>
        public void Configure(EntityTypeBuilder<Standard> builder)
        {
            builder.ToTable("Standard");
            // IsLocallyAdded is not mapped to a column.
            builder.Ignore(item => item.IsLocallyAdded).Ignore(item => item.UpdatedBy).Ignore(item => item.UpdatedById).Ignore(item => item.UpdatedOn);
        }
    }
}
