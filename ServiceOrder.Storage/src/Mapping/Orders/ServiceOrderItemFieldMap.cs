/*
 * Maps item fields to the "ServiceOrderItemField" table and hangs each field off an item task,
 * whose ServiceOrderItemFields collection is the other side of this one relationship.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrder.Storage.Mapping.Orders
{
    public class ServiceOrderItemFieldMap : IEntityTypeConfiguration<ServiceOrderItemField>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItemField> builder)
        {
            builder.ToTable("ServiceOrderItemField");

            builder.Ignore(item => item.CreatedOnUtc);

            // Deleting a task deletes its fields too.
            builder.HasOne(soif => soif.ServiceOrderItemTask)
                   .WithMany(soi => soi.ServiceOrderItemFields)
                   .HasForeignKey(soif => soif.ServiceOrderItemTaskId)
                   .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
