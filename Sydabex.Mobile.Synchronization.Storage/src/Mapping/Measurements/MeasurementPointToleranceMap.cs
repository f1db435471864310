/*
 * Maps MeasurementPointTolerance to its own table by name; key, columns and relationships come
 * only from Entity Framework Core conventions, as nothing else is configured.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Measurements;

public class MeasurementPointToleranceMap : IEntityTypeConfiguration<MeasurementPointTolerance>
{
    public void Configure(EntityTypeBuilder<MeasurementPointTolerance> builder)
    {
        // Table Name
        _ = builder.ToTable("MeasurementPointTolerance");
    }
}
