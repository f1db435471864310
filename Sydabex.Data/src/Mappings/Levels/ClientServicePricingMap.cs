/*
 * Maps ClientServicePricing to its own table with a database-generated key, as a link between one
 * client vendor and one service pricing.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels
{
    public class ClientServicePricingMap : IEntityTypeConfiguration<ClientServicePricing>
    {
        public void Configure(EntityTypeBuilder<ClientServicePricing> builder)
        {
            builder.ToTable("ClientServicePricing");
            builder.HasKey(s => s.Id);

            builder.Property(s => s.Id).ValueGeneratedOnAdd();

            // Both relationships cascade, so a pricing row disappears when either its service
            // pricing or its client is deleted.
            builder.HasOne<ServicePricing>(c => c.ServicePricing).WithMany(company => company.ClientServicePricings).HasForeignKey(c => c.ServicePricingId)
                .OnDelete(DeleteBehavior.Cascade);
            builder.HasOne<ClientVendor>(c => c.Client).WithMany(company => company.ClientServicePricings).HasForeignKey(c => c.ClientId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
