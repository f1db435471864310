/*
 * Maps ServiceOrderTask to its table with a generated key, a cascading link to its order, and a
 * fixed precision for the time spent.
 */
using Sydabex.Database.Extensions;
using Sydabex.Entities.Orders;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Data.Mappings.Orders
{
    public class ServiceOrderTaskMap : IEntityTypeConfiguration<ServiceOrderTask>
    {
        public void Configure(EntityTypeBuilder<ServiceOrderTask> builder)
        {
            builder.ToTable("ServiceOrderTask");
            builder.HasKey(s => s.Id);

            //Configura o Id com auto-incremento
            builder.Property(s => s.Id).ValueGeneratedOnAdd();

            // Deleting an order deletes all of its tasks.
            builder.HasOne(so => so.ServiceOrder)
                .WithMany(d => d.ServiceOrderTasks)
                .HasForeignKey(so => so.ServiceOrderId)
                .OnDelete(DeleteBehavior.Cascade);


            // Precision 18 with scale 10 keeps eight digits before the point and ten after, so
            // values up to 99,999,999.9999999999 fit.
            builder.Property(s => s.TimeSpent).HasPrecision(18, 10);
        }
    }
}
