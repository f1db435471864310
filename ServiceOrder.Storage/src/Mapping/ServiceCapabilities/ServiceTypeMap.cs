/*
 * Maps the ServiceType entity for EF Core, leaving one property unmapped, naming the table after
 * the class and letting each service type point to one category.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Core.Entities;
using ServiceOrderCommon.Domain.Models.Catalog;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;


namespace ServiceOrder.Storage.Mapping.ServiceCapabilities;

public class ServiceTypeMap : IEntityTypeConfiguration<ServiceType>
{
    public void Configure(EntityTypeBuilder<ServiceType> builder)
    {
        builder.Ignore(item => item.IsLocallyAdded);
        // nameof gives the table name "ServiceType", so renaming the class also renames the table
        // it maps to.
        builder.ToTable(nameof(ServiceType));
        
        // Deleting a category clears this link, so the service type stays.
        builder
            .HasOne(st => st.Category)
            .WithMany()
            .HasForeignKey(st => st.CategoryId)
            .OnDelete(DeleteBehavior.SetNull);
    }
}
