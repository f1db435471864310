/*
 * Maps ServiceType under a ServiceGroup and a Category, and both relationships cascade on delete.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels;

public class ServiceTypeMap : IEntityTypeConfiguration<ServiceType>
{
    public void Configure(EntityTypeBuilder<ServiceType> builder)
    {
        builder.ToTable("ServiceType");

        builder.HasKey(s => s.Id);

        builder.Property(s => s.Id).ValueGeneratedOnAdd();

        // Deleting a ServiceGroup removes its types and its template sites. The types' task prices
        // survive with ServiceTypeId cleared, as set in ServiceTaskPriceMap.
        builder.HasOne(st => st.ServiceGroup).WithMany(serviceGroup => serviceGroup.ServiceTypes).HasForeignKey(st => st.ServiceGroupId).OnDelete(DeleteBehavior.Cascade);
        // Category has no back collection, hence the empty WithMany(). ServiceParameterOverrideMap
        // links Category the same way.
        builder.HasOne(st => st.Category).WithMany().HasForeignKey(st => st.CategoryId).OnDelete(DeleteBehavior.Cascade);
    }
}
