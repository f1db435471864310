/*
 * Maps MeasurementCondition with a generated key and ties each condition to a ServiceOrderItem, so
 * deleting the item deletes its conditions; the IsSandbox flag gets its own index.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Measurements;
using Sydabex.Database.Extensions;

namespace Sydabex.Data.Mappings.Measurements;

public class MeasurementConditionMap : IEntityTypeConfiguration<MeasurementCondition>
{
    public void Configure(EntityTypeBuilder<MeasurementCondition> builder)
    {
        builder.ToTable("MeasurementCondition");
        builder.HasKey(s => s.Id);
        builder.Property(s => s.Id).ValueGeneratedOnAdd();
        builder.HasOne(item => item.ServiceOrderItem)
            .WithMany(item => item.MeasurementConditions)
            .HasForeignKey(item => item.ServiceOrderItemId)
            .OnDelete(DeleteBehavior.Cascade);
        // A single-column index on the flag supports queries that filter on IsSandbox.
        builder.HasIndex(item => item.IsSandbox).HasName("IX_IsSandbox");          
    }
}
