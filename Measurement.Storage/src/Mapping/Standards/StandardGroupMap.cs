/*
 * Maps StandardGroup to the StandardGroup table and skips three properties.
 */
using MeasurementCommon.Domain.Models.Standards;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Standards
{
    internal sealed class StandardGroupMap : IEntityTypeConfiguration<StandardGroup>
    {
        public void Configure(EntityTypeBuilder<StandardGroup> builder)
        {
            builder.ToTable("StandardGroup");
            // The UTC created and updated timestamps get no columns here, so the database never
            // records them.
            builder.Ignore(item => item.IsLocallyAdded).Ignore(item => item.CreatedOnUtc).Ignore(item => item.UpdatedOnUtc);
        }
    }
}
