/*
 * Configures the MeasurementConditionFactor table and links each factor to its
 * MeasurementCondition through MeasurementConditionId, listed on the condition as
 * MeasurementConditionFactors.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Measurements;

public class MeasurementConditionFactorMap : IEntityTypeConfiguration<MeasurementConditionFactor>
{
    public void Configure(EntityTypeBuilder<MeasurementConditionFactor> builder)
    {
        // Table Name
        _ = builder.ToTable("MeasurementConditionFactor");

        // Factors are deleted together with their condition, which itself cascades from its
        // ServiceOrderItem in MeasurementConditionMap.
        _ = builder.HasOne(typeof(MeasurementCondition), "MeasurementCondition")
            .WithMany(nameof(MeasurementCondition.MeasurementConditionFactors))
            .HasForeignKey(nameof(MeasurementConditionFactor.MeasurementConditionId))
            .OnDelete(DeleteBehavior.Cascade);
    }
}
