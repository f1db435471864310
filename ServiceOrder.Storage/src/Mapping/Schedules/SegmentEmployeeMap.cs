/*
 * Maps SegmentEmployee to a table of the same name, keeps IsLocallyAdded out of it, and links each
 * row to one Employee through EmployeeId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Companies;
using ServiceOrderCommon.Domain.Models.Schedules;

namespace ServiceOrder.Storage.Mapping.Schedules;

public class SegmentEmployeeMap: IEntityTypeConfiguration<SegmentEmployee>
{
    public void Configure(EntityTypeBuilder<SegmentEmployee> builder)
    {
        builder.Ignore(item => item.IsLocallyAdded);
        builder.ToTable(nameof(SegmentEmployee));

        // Cascade means deleting an Employee also deletes its SegmentEmployee rows.
        builder
            .HasOne(item => item.Employee)
            .WithMany()
            .HasForeignKey(item => item.EmployeeId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
