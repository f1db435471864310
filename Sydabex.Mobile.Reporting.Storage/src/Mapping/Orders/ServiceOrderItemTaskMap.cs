/*
 * Maps the ServiceOrderItemTask entity to the ServiceOrderItemTask table and sets nothing further,
 * so other settings come from conventions or attributes.
 */
using Sydabex.Mobile.Reporting.Domain.Models.Orders;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Mobile.Reporting.Storage.Mapping.Orders
{
    class ServiceOrderItemTaskMap : IEntityTypeConfiguration<ServiceOrderItemTask>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderItemTask> builder)
        {
            builder.ToTable("ServiceOrderItemTask");
        }
    }
}
