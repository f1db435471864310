/*
 * Maps Technique with a store-generated key and two parents, a company and a measured quantity,
 * and each parent exposes a Techniques collection.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Mappings.Companies
{
    public class TechniqueMap : IEntityTypeConfiguration<Technique>
    {
        public void Configure(EntityTypeBuilder<Technique> builder)
        {

            // Table
            builder.ToTable("Technique");

            // Primary Key
            builder.HasKey(s => s.Id);

            // Properties

            // Identity ssql server
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            // Relations

            // Technique has one Company

            builder.HasOne(item => item.Company)
                .WithMany(item => item.Techniques)
                .HasForeignKey(item => item.CompanyId)
                .OnDelete(DeleteBehavior.Cascade);
            

            // Like the company link, this one cascades, so deleting a measured quantity deletes
            // every technique that refers to it, whichever company owns that technique.
            builder.HasOne(item => item.MeasuredQuantity)
                .WithMany(item => item.Techniques)
                .HasForeignKey(item => item.MeasuredQuantityId)
                .OnDelete(DeleteBehavior.Cascade);

        }
    }
}
