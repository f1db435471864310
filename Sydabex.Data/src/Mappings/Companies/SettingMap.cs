/*
 * Maps Setting rows, which are name and value pairs grouped by StoreId. Name and Value are
 * required and length-capped, and the table has two non-unique indexes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Mappings.Companies
{
    public class SettingMap : IEntityTypeConfiguration<Setting>
    {

        public void Configure(EntityTypeBuilder<Setting> builder)
        {
            // Table
            builder.ToTable("Setting");

            // Primary Key
            builder.HasKey(s => s.Id);

            // Properties

            // Identity ssql server
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            // Name is capped at 200 characters and Value at 4000, and neither may be null.
            builder.Property(s => s.Name).IsRequired().HasMaxLength(200);
            builder.Property(s => s.Value).IsRequired().HasMaxLength(4000);

            // Indexes
            builder.HasIndex(s => s.StoreId)
                .HasName("IX_StoreId");

            // This index serves lookups by store and name, and it also serves lookups by StoreId
            // alone. Because it is not unique, the same name can repeat within one store.
            builder.HasIndex(s => new { s.StoreId, s.Name })
                .HasName("IX_StoreId_Name");

        }
    }
}
