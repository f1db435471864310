/*
 * Maps ServiceGroupCharge rows to their own table. Each row links one service group to one service
 * charge through ServiceGroupId and ServiceChargeId. Both links cascade, so deleting either the
 * group or the charge deletes the linking rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels
{
    public class ServiceGroupChargeMap : 
        IEntityTypeConfiguration<ServiceGroupCharge>
    {

        public void Configure(EntityTypeBuilder<ServiceGroupCharge> builder)
        {
            builder.ToTable("ServiceGroupCharge");

            builder.HasKey(s => s.Id);

            builder.HasOne(item => item.ServiceGroup)
                .WithMany()
                .HasForeignKey(serviceLevel => serviceLevel.ServiceGroupId)
                .OnDelete(DeleteBehavior.Cascade);

            // The charge side has no inverse collection, so a ServiceCharge cannot navigate to its
            // links. Deleting a charge still deletes every ServiceGroupCharge that references it.
            builder.HasOne(item => item.ServiceCharge)
                .WithMany()
                .HasForeignKey(serviceLevel => serviceLevel.ServiceChargeId)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(serviceGroupCharge => serviceGroupCharge.ServiceGroup)
                .WithMany(serviceGroup => serviceGroup.ServiceGroupCharges)
                .HasForeignKey(serviceGroupCharge => serviceGroupCharge.ServiceGroupId)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(serviceGroupCharge => serviceGroupCharge.ServiceGroup)
                .WithMany(serviceGroup => serviceGroup.ServiceGroupCharges)
                .HasForeignKey(serviceGroupCharge => serviceGroupCharge.ServiceGroupId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
