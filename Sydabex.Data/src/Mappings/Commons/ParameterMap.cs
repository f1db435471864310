/*
 * Maps Parameter with a key generated on insert and ties each parameter to a ToolType, which lists
 * them through its Parameters collection. Deleting a tool type also deletes every parameter that
 * belongs to it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Commons;

namespace Sydabex.Data.Mappings.Commons
{
    public class ParameterMap : IEntityTypeConfiguration<Parameter>
    {
        public void Configure(EntityTypeBuilder<Parameter> builder)
        {
            builder.ToTable("Parameter");

            builder.HasKey(parameter => parameter.Id);
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

            builder.HasOne(parameter => parameter.ToolType)
                   .WithMany(toolType => toolType.Parameters)
                   .HasForeignKey(parameter => parameter.ToolTypeId)
                   .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
