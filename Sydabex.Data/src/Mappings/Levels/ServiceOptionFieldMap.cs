/*
 * Maps ServiceOptionField, which attaches a measurement field to a service option. Deleting either
 * parent deletes the attachment.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels
{
    internal class ServiceOptionFieldMap 
        : IEntityTypeConfiguration<ServiceOptionField>
    {

        public void Configure(EntityTypeBuilder<ServiceOptionField> builder)
        {
            builder.ToTable("ServiceOptionField");

            builder.HasKey(item => item.Id);

            builder.Property(item => item.Id)
                .ValueGeneratedOnAdd()
                .IsRequired();

            builder.HasOne(item => item.ServiceOption)
                .WithMany(serviceOption => serviceOption.ServiceOptionFields)
                .HasForeignKey(item => item.ServiceOptionId)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(item => item.ServiceMeasurementField)
                .WithMany(serviceParameter => serviceParameter.ServiceOptionFields)
                .HasForeignKey(item => item.ServiceMeasurementFieldId)
                .OnDelete(DeleteBehavior.Cascade);

            // The unique index spans three columns, so a field can be attached to a given option
            // only once per CustomFieldBatchType. For example, field 7 on option 3 may appear for
            // two different batch types, but a second row with the same batch type fails on save.
            builder.HasIndex(item => new { item.ServiceMeasurementFieldId, item.ServiceOptionId, item.CustomFieldBatchType })
                .IsUnique();

        }
    }
}
