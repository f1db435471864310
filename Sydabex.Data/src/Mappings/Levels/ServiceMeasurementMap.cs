/*
 * Maps the ServiceMeasurement table. A measurement belongs to a service group and also links to a
 * tool type, a default parameter and a technique, each of which lists its measurements. Deleting a
 * group, tool type or default parameter deletes the measurement along with its fields and their
 * option fields. Deleting a technique only clears TechniqueId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels
{
    public class ServiceMeasurementMap : 
        IEntityTypeConfiguration<ServiceMeasurement>
    {

        public void Configure(EntityTypeBuilder<ServiceMeasurement> builder)
        {
            builder.ToTable("ServiceMeasurement");

            builder.HasKey(item => item.Id);
            
            builder.Property(item => item.Id)
                .ValueGeneratedOnAdd();

            builder.HasOne(item => item.ServiceGroup)
                .WithMany(standard => standard.ServiceMeasurements)
                .HasForeignKey(item => item.ServiceGroupId)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(item => item.ToolType)
                .WithMany(standard => standard.ServiceMeasurements)
                .HasForeignKey(item => item.ToolTypeId)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(item => item.DefaultParameter)
                .WithMany(item => item.ServiceMeasurements)
                .HasForeignKey(item => item.DefaultParameterId)
                .OnDelete(DeleteBehavior.Cascade);

            // SetNull keeps the measurement when its technique is deleted, which requires
            // TechniqueId to be nullable.
            builder.HasOne(item => item.Technique)
                .WithMany(item => item.ServiceMeasurements)
                .HasForeignKey(item => item.TechniqueId)
                .OnDelete(DeleteBehavior.SetNull);

            // The columns are indexed in the order IsAsFound, IsAsLeft. This serves filters on
            // IsAsFound alone or on both flags, but not efficiently on IsAsLeft alone.
            builder.HasIndex(item => new { item.IsAsFound, item.IsAsLeft })
                .HasName("IX_AsFoundAsLeft");

            builder.Property(item => item.MeasurementName)
                .HasMaxLength(100);

            builder.Property(item => item.BackgroundColor)
                .HasMaxLength(50);

            builder.Property(item => item.CustomFieldsDescription)
                .HasMaxLength(1000);
        }
    }
}
