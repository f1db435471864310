/*
 * Puts ServiceCategory in its own table keyed on Id, with the key value generated by the database
 * when a row is inserted.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels
{
    public class ServiceCategoryMap : IEntityTypeConfiguration<ServiceCategory>
    {
        public void Configure(EntityTypeBuilder<ServiceCategory> builder)
        {
            builder.ToTable("ServiceCategory");
            builder.HasKey(sc => sc.Id);

            builder.Property(s => s.Id).ValueGeneratedOnAdd();
        }
    }
}
