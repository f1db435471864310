/*
 * Maps ClientClass to its table with a key generated on insert and a link to a Company. Deleting a
 * company keeps its client classes and sets their CompanyId to null instead of removing them.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Mappings.Commons
{
    public class ClientClassMap : IEntityTypeConfiguration<ClientClass>
    {
        public void Configure(EntityTypeBuilder<ClientClass> builder)
        {
            builder.ToTable("ClientClass");

            builder.HasKey(clientClass => clientClass.Id);
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            builder.HasOne(cs => cs.Company)
                   .WithMany(company => company.ClientClasses)
                   .HasForeignKey(cs => cs.CompanyId)
                   .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
