/*
 * Maps the ServiceSchedule entity for EF Core: one property stays unmapped, the table takes the
 * class name, and each schedule may point to one service agreement item.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models;
using ServiceOrderCommon.Domain.Models.Schedules;
using ServiceOrderCommon.Domain.Models.Agreements;

namespace ServiceOrder.Storage.Mapping.Schedules;

public class ServiceScheduleMap: IEntityTypeConfiguration<ServiceSchedule>
{
    public void Configure(EntityTypeBuilder<ServiceSchedule> builder)
    {
        // IsLocallyAdded gets no column, so EF Core never reads or writes it in this table.
        builder.Ignore(item => item.IsLocallyAdded);
        builder.ToTable(nameof(ServiceSchedule));

        // Deleting an agreement item leaves the schedule in place with its link cleared.
        builder
            .HasOne(item => item.ServiceAgreementItem)
            .WithMany()
            .HasForeignKey(item => item.ServiceAgreementItemId)
            .OnDelete(DeleteBehavior.SetNull);
    }
}
