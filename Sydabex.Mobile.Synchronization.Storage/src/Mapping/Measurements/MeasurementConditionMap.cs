/*
 * Configures the MeasurementCondition table and places each condition under a ServiceOrderItem via
 * ServiceOrderItemId, listed on the item as MeasurementConditions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Measurements;

public class MeasurementConditionMap : IEntityTypeConfiguration<MeasurementCondition>
{
    public void Configure(EntityTypeBuilder<MeasurementCondition> builder)
    {
        // Table Name
        _ = builder.ToTable("MeasurementCondition");

        // Deleting the item removes its conditions and their factors, while measurements pointing
        // at a removed condition only get MeasurementConditionId cleared.
        _ = builder.HasOne(typeof(ServiceOrderItem), "ServiceOrderItem")
            .WithMany(nameof(ServiceOrderItem.MeasurementConditions))
            .HasForeignKey(nameof(MeasurementCondition.ServiceOrderItemId))
            .OnDelete(DeleteBehavior.Cascade);
    }
}
