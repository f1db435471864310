/*
 * Maps ToolAttribute, which joins a tool to an attribute and has its own generated Id. A unique
 * index allows each pair to appear only once, and deleting either the tool or the attribute
 * removes the link.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Products;
using System;

namespace Sydabex.Data.Mappings.Assets
{
    public class ToolAttributeMap : IEntityTypeConfiguration<ToolAttribute>
    {
        public void Configure(EntityTypeBuilder<ToolAttribute> builder)
        {
            builder.ToTable("ToolAttribute");

            builder.HasKey(toolAttribute => toolAttribute.Id);
            builder.Property<int>(b => b.Id).ValueGeneratedOnAdd();

            // With this unique composite index, adding a second row for the same ToolId and
            // AttributeId, for example (5, 12) twice, fails on save.
            builder.HasIndex(toolAttribute => new
            {
                toolAttribute.ToolId,
                toolAttribute.AttributeId
            }).IsUnique();

            // Deleting an attribute removes its links to every tool.
            builder.HasOne(toolAttribute => toolAttribute.Attribute)
          .WithMany(attribute => attribute.ToolAttributes)
          .HasForeignKey(toolAttribute => toolAttribute.AttributeId)
          .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(toolAttribute => toolAttribute.Tool)
                .WithMany(tool => tool.ToolAttributes)
                .HasForeignKey(toolAttribute => toolAttribute.ToolId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
