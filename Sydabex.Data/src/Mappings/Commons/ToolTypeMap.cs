/*
 * Maps ToolType to its table with a key generated on insert. Its Parameters collection is
 * configured from the Parameter side, in ParameterMap.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Commons;

namespace Sydabex.Data.Mappings.Commons
{
    public class ToolTypeMap : IEntityTypeConfiguration<ToolType>
    {
        public void Configure(EntityTypeBuilder<ToolType> builder)
        {
            builder.ToTable("ToolType");

            builder.HasKey(s => s.Id);
            builder.Property(b => b.Id).ValueGeneratedOnAdd();
        }
    }
}
