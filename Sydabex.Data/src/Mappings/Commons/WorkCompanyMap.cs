/*
 * Maps WorkCompany to the WorkCompany table with a key generated on insert and sets nothing else,
 * leaving all other columns to EF Core conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Commons;

namespace Sydabex.Data.Mappings.Commons
{
    public class WorkCompanyMap : IEntityTypeConfiguration<WorkCompany>
    {
        public void Configure(EntityTypeBuilder<WorkCompany> builder)
        {
            builder.ToTable("WorkCompany");

            builder.HasKey(item => item.Id);
            builder.Property(b => b.Id).ValueGeneratedOnAdd();
        }
    }
}
