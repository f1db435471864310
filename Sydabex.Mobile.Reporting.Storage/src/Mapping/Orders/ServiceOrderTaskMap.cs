/*
 * Maps the ServiceOrderTask entity to the ServiceOrderTask table and sets nothing further, so
 * other settings come from conventions or attributes.
 */
using Sydabex.Mobile.Reporting.Domain.Models.Orders;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Mobile.Reporting.Storage.Mapping.Orders
{
    class ServiceOrderTaskMap : IEntityTypeConfiguration<ServiceOrderTask>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderTask> builder)
        {
            builder.ToTable("ServiceOrderTask");
        }
    }
}
