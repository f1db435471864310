/*
 * Maps ServiceMeasurementField rows, the named fields of a measurement, each with a default value.
 * Name and DefaultValue are each capped at 100 characters. Deleting a measurement deletes its
 * fields, and deleting a field in turn deletes the ServiceOptionField rows that use it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels
{
    public class ServiceMeasurementFieldMap :
        IEntityTypeConfiguration<ServiceMeasurementField>
    {

        public void Configure(EntityTypeBuilder<ServiceMeasurementField> builder)
        {
            builder.ToTable("ServiceMeasurementField");

            builder.HasKey(item => item.Id);

            builder.Property(item => item.Id)
                .ValueGeneratedOnAdd();

            builder.Property(item => item.Name)
                .HasMaxLength(100);

            builder.Property(item => item.DefaultValue)
                .HasMaxLength(100);

            builder.HasOne(item => item.ServiceMeasurement)
               .WithMany(item => item.ServiceMeasurementFields)
               .HasForeignKey(item => item.ServiceMeasurementId)
               .OnDelete(DeleteBehavior.Cascade);


        }
    }
}
