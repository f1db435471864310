/*
 * Maps SopType to the SopType table with a generated Id. Each type belongs to one company.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Commons;

namespace Sydabex.Data.Mappings.Assets
{
    public class SopTypeMap : IEntityTypeConfiguration<SopType>
    {
        public void Configure(EntityTypeBuilder<SopType> builder)
        {
            builder.ToTable("SopType");
            builder.HasKey(sopType => sopType.Id);

            builder.Property<int>(b => b.Id).ValueGeneratedOnAdd();

            // Deleting a company removes its SOP types, and through the cascade in SopMap it also
            // removes their SOPs.
            builder.HasOne(sopType => sopType.Company)
                .WithMany(company => company.SopTypes)
                .HasForeignKey(sopType => sopType.CompanyId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
