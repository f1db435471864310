/*
 * Maps ServiceTaskPriceAttribute, a priced value of up to 200 characters attached to a
 * ServiceTaskPrice. The attribute is deleted together with that price.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Database.Extensions;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels;

public class ServiceTaskPriceAttributeMap : IEntityTypeConfiguration<ServiceTaskPriceAttribute>
{
    public void Configure(EntityTypeBuilder<ServiceTaskPriceAttribute> builder)
    {
        builder.ToTable("ServiceTaskPriceAttribute");
        builder.HasKey(item => item.Id);
        builder.Property(item => item.Id).ValueGeneratedOnAdd();


        // WithMany() is empty because ServiceTaskPrice exposes no collection of these attributes.
        builder.HasOne(item => item.ServiceTaskPrice).WithMany().HasForeignKey(item => item.ServiceTaskPriceId).OnDelete(DeleteBehavior.Cascade);

        // Precision 18 with scale 2 allows at most 16 digits before the decimal point and 2 after,
        // so 12.345 cannot keep its third decimal.
        builder.Property(item => item.Price).HasPrecision(18, 2);
        builder.Property(item => item.AttributeValue).HasMaxLength(200);
        // Each task price can hold a given AttributeValue only once, enforced by the index named
        // IX_UniqueTaskPriceAttribute. For example, adding "Large" twice to price 9 fails at the
        // database.
        builder.HasIndex(item => new { item.ServiceTaskPriceId, item.AttributeValue }).IsUnique().HasName("IX_UniqueTaskPriceAttribute");

    }
}
