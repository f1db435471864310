/*
 * Maps order tasks and gives TimeSpent precision (18, 10): ten decimal places and eight integer
 * digits, so the largest value it can store is 99999999.9999999999.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Database.Extensions;
using ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrder.Storage.Mapping.Orders
{
    internal class ServiceOrderTaskMap : IEntityTypeConfiguration<ServiceOrderTask>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderTask> builder)
        {
            builder.ToTable("ServiceOrderTask");

            builder.Property(s => s.TimeSpent)
                .HasPrecision(18, 10);
        }
    }
}
