/*
 * Maps ServiceMeasurementField entities to their table in the EF Core model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServiceMeasurementFieldMap : IEntityTypeConfiguration<ServiceMeasurementField>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceMeasurementField> builder)
        {
            // Only the table name is set here, so EF Core conventions determine the primary key
            // and the relationships.
            builder.ToTable("ServiceMeasurementField");
        }
    }
}
