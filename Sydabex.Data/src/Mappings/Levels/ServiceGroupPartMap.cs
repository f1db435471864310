/*
 * Maps the ServiceGroupPart table, which links a service group to a product with a decimal
 * quantity. Both links cascade, so deleting the group or the product deletes the part rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Database.Extensions;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels
{
    public class ServiceGroupPartMap : IEntityTypeConfiguration<ServiceGroupPart>
	{
		public void Configure(EntityTypeBuilder<ServiceGroupPart> builder)
		{
            builder.ToTable("ServiceGroupPart");

            builder.HasKey(s => s.Id);

            // Precision 18 with scale 4 allows 14 integer digits and 4 fractional digits. For
            // example, 2.5 or 0.0125 fit, and the largest value is 99999999999999.9999.
            builder.Property(item => item.Quantity).HasPrecision(18, 4);

            builder.HasOne(item => item.ServiceGroup)
                .WithMany(serviceGroup => serviceGroup.ServiceGroupParts)
                .HasForeignKey(serviceLevel => serviceLevel.ServiceGroupId)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(item => item.Product)
                .WithMany()
                .HasForeignKey(serviceLevel => serviceLevel.ProductId)
                .OnDelete(DeleteBehavior.Cascade);
        }
	}
}
