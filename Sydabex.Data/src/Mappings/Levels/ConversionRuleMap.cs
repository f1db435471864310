/*
 * Puts ConversionRule in its own table and leaves its key and columns to EF Core conventions,
 * which pick Id as the key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels
{
    public class ConversionRuleMap : IEntityTypeConfiguration<ConversionRule>
    {
        public void Configure(EntityTypeBuilder<ConversionRule> builder)
        {
            builder.ToTable("ConversionRule");
            builder.Property(sp => sp.Id);
        }
    }
}
