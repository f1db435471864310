/*
 * Maps ServiceTask to its table under a ServiceLevel, with a ServiceOption link that can be
 * cleared and an Availability column that cannot be null.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels;

public class ServiceTaskMap : IEntityTypeConfiguration<ServiceTask>
{
    public void Configure(EntityTypeBuilder<ServiceTask> builder)
    {
        builder.ToTable("ServiceTask");

        builder.HasKey(si => si.Id);

        builder.Property(s => s.Id).ValueGeneratedOnAdd();
        builder.Property(si => si.Availability).IsRequired();

        // Deleting a ServiceOption keeps its tasks and clears ServiceOptionId, so that column must
        // accept null. Deleting the ServiceLevel instead deletes the tasks and, through
        // ServiceTaskPriceMap, their prices.
        builder.HasOne(si => si.ServiceOption).WithMany(so => so.ServiceTasks).HasForeignKey(si => si.ServiceOptionId).OnDelete(DeleteBehavior.SetNull);
        builder.HasOne(si => si.ServiceLevel).WithMany(sl => sl.ServiceTasks).HasForeignKey(si => si.ServiceLevelId).OnDelete(DeleteBehavior.Cascade);
    }
}
