/*
 * Maps ServiceParameterOverride, a short Value stored per Category against a ServiceLevelParameter
 * and a ClientServiceLevelParameter. Deleting the category deletes the override, while deleting
 * either parameter only clears its foreign key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels;

public class ServiceParameterOverrideMap : IEntityTypeConfiguration<ServiceParameterOverride>
{
    public void Configure(EntityTypeBuilder<ServiceParameterOverride> builder)
    {
        builder.ToTable("ServiceParameterOverride");
        builder.HasKey(item => item.Id);

        builder.Property(item => item.Id).ValueGeneratedOnAdd();

        // At most one row may hold a given ServiceLevelParameterId, ClientServiceLevelParameterId
        // and CategoryId. With ids 5, 7 and 3 already stored, a second row of 5, 7, 3 is rejected,
        // while 5, 7, 4 is accepted.
        builder.HasIndex(item => new { item.ServiceLevelParameterId, item.ClientServiceLevelParameterId, item.CategoryId }).IsUnique();
        // The Value column holds up to 10 characters.
        builder.Property(item => item.Value).HasMaxLength(10);
        builder.HasOne(item => item.Category).WithMany().HasForeignKey(item => item.CategoryId).OnDelete(DeleteBehavior.Cascade);
        // SetNull keeps the override when its parameter is deleted and clears the id instead, so
        // this foreign key and the next one must accept null.
        builder.HasOne(item => item.ServiceLevelParameter).WithMany(item => item.ServiceParameterOverrides).HasForeignKey(item => item.ServiceLevelParameterId).OnDelete(DeleteBehavior.SetNull);
        builder.HasOne(item => item.ClientServiceLevelParameter).WithMany(item => item.ServiceParameterOverrides).HasForeignKey(item => item.ClientServiceLevelParameterId).OnDelete(DeleteBehavior.SetNull);
    }
}
