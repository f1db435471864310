/*
 * Maps ServiceOrderWorkStatus with a store-generated key and makes each status belong to one
 * company, which lists it in its ServiceOrderWorkStatuses collection. Deleting a company removes
 * all of its statuses through the cascade.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Mappings.Companies
{
    public class ServiceOrderWorkStatusMap : IEntityTypeConfiguration<ServiceOrderWorkStatus>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderWorkStatus> builder)
        {

            // Table
            builder.ToTable("ServiceOrderWorkStatus");

            // Primary Key
            builder.HasKey(item => item.Id);

            // Properties

            // Identity ssql server
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            // Relaciones

            // ServiceOrderWorkStatus has one Company

            builder.HasOne(item => item.Company)
                .WithMany(company => company.ServiceOrderWorkStatuses)
                .HasForeignKey(item => item.CompanyId)
                .OnDelete(DeleteBehavior.Cascade);


        }
    }
}
