/*
 * Maps ClientArea as a join row between an Area and the Client it references, and each side
 * exposes a ClientAreas collection. Both foreign keys cascade, so deleting either the area or the
 * client removes its ClientArea rows. Only Id is the key, so nothing here stops the same area and
 * client pair from appearing twice.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Mappings.Companies
{
    public class ClientAreaMap : IEntityTypeConfiguration<ClientArea>
    {
        public void Configure(EntityTypeBuilder<ClientArea> builder)
        {
            // Table
            builder.ToTable("ClientArea");

            // Primary Key
            builder.HasKey(g => g.Id);

            // Properties

            // Identity ssql server
            builder.Property(b => b.Id).ValueGeneratedOnAdd();


            //Relaciones

            // ClientArea has one Area
            builder.HasOne(g => g.Area)
                .WithMany(g => g.ClientAreas)
                .HasForeignKey(g => g.AreaId)
                .OnDelete(DeleteBehavior.Cascade);

            // ClientArea has one ClientVendor
            builder.HasOne(g => g.Client)
                .WithMany(g => g.ClientAreas)
                .HasForeignKey(g => g.ClientId)
                .OnDelete(DeleteBehavior.Cascade);  

        }
    }
}
