/*
 * Maps the fields of a service order item task to their own table. Removing a task removes its
 * fields, and the task is itself removed when its order item is deleted, so fields follow that
 * chain of deletes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Mappings.Orders
{
    public class ServiceOrderItemFieldMap : IEntityTypeConfiguration<ServiceOrderItemField>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItemField> builder)
        {

            builder.ToTable("ServiceOrderItemField");
            builder.HasKey(item => item.Id);
            builder.Property(item => item.Id).ValueGeneratedOnAdd();
            // Name becomes a non-null column of up to 150 characters.
            builder.Property(item => item.Name).IsRequired().HasMaxLength(150);

            builder.HasOne(soif => soif.ServiceOrderItemTask)
                .WithMany(soi => soi.ServiceOrderItemFields)
                .HasForeignKey(soif => soif.ServiceOrderItemTaskId)
                .OnDelete(DeleteBehavior.Cascade);
            
        }
    }
}
