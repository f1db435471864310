/*
 * Maps ServiceProvider to a table named after the class and links each provider to one Company by
 * CompanyId, with Company exposing no provider collection.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Companies;
using ServiceOrderCommon.Domain.Models.Clients;
using ServiceOrderCommon.Domain.Models.Catalog;
using ServiceOrderCommon.Domain.Models.Services;

namespace ServiceOrder.Storage.Mapping.Companies
{

    public class ServiceProviderMap : IEntityTypeConfiguration<ServiceProvider>
    {
        public void Configure(EntityTypeBuilder<ServiceProvider> builder)
        {
            // IsLocallyAdded gets no column, so it is never saved or loaded.
            builder.Ignore(item => item.IsLocallyAdded);
            // The table name tracks the class name, so renaming ServiceProvider changes which
            // table is used.
            builder.ToTable($"{typeof(ServiceProvider).Name}");

            // Deleting a company also deletes its service providers, unlike the other company
            // links, which only clear the key.
            builder.HasOne(item => item.Company)
                .WithMany()
                .HasForeignKey(item => item.CompanyId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
