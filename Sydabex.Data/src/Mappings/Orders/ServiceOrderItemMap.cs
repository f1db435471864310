/*
 * Maps service order items, which hang from both a service order and an asset service record.
 * Deleting either parent deletes the item. Deleting its service agreement or its original order
 * item only clears that link. Tasks, status history and parts, configured in their own maps,
 * depend on the item.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Mappings.Orders
{
    public class ServiceOrderItemMap : IEntityTypeConfiguration<ServiceOrderItem>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItem> builder)
        {
            builder.ToTable("ServiceOrderItem");
            builder.HasKey(s => s.Id);
            builder.Property(s => s.Id).ValueGeneratedOnAdd();

            // Indexes for filters
            builder.HasIndex(item => item.WorkStatus);
            // These are two single-column indexes rather than one composite, so a filter on
            // WorkStatus alone or on IsDeleted alone can use an index.
            builder.HasIndex(item => item.IsDeleted);

            builder.HasOne(soi => soi.AssetServiceRecord)
                .WithMany(a => a.ServiceOrderItems)
                .HasForeignKey(soi => soi.AssetServiceRecordId)
                .OnDelete(DeleteBehavior.Cascade);
            
            builder.HasOne(soi => soi.ServiceOrder)
                .WithMany(so => so.ServiceOrderItems)
                .HasForeignKey(soi => soi.ServiceOrderId)
                .OnDelete(DeleteBehavior.Cascade);
            
            // IsRequired(false) makes the agreement link optional, which SetNull relies on: the
            // item stays, with a null ServiceAgreementId, after its agreement is deleted.
            builder.HasOne(soi => soi.ServiceAgreement)
                .WithMany()
                .HasForeignKey(soi => soi.ServiceAgreementId)
                .OnDelete(DeleteBehavior.SetNull)
                .IsRequired(false);

            // Self-referencing for subcontractor order items
            builder.HasOne(soi => soi.OriginalOrderItem)
                .WithMany(soi => soi.SubcontractorOrderItems)
                .HasForeignKey(soi => soi.OriginalOrderItemId)
                .OnDelete(DeleteBehavior.SetNull)
                .IsRequired(false);
            
            
            builder.Property(soi => soi.CustomWorkStatus).HasMaxLength(100);
            // Codes are capped at five characters and the matching names at 100, so longer values
            // will not fit these columns.
            builder.Property(soi => soi.ServiceLevelCode).HasMaxLength(5);
            builder.Property(soi => soi.NextServiceLevelCode).HasMaxLength(5);
            builder.Property(soi => soi.NextServiceLevel).HasMaxLength(100);
        }
    }
}
