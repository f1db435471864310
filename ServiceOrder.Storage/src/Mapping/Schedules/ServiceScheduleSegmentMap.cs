/*
 * Stores ServiceScheduleSegment in its own table, leaves four members out of the schema, and adds
 * optional links to a service group, client vendor, service level and service agreement. Each link
 * is one-way, with no collection on the other entity. Deleting a linked row sets the matching id
 * to null, so the segment itself stays.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Clients;
using ServiceOrderCommon.Domain.Models.Schedules;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;
using ServiceOrderCommon.Domain.Models.Agreements;


namespace ServiceOrder.Storage.Mapping.Schedules;

public class ServiceScheduleSegmentMap: IEntityTypeConfiguration<ServiceScheduleSegment>
{
    public void Configure(EntityTypeBuilder<ServiceScheduleSegment> builder)
    {
        builder.ToTable(nameof(ServiceScheduleSegment));

        //theese props are NOT mapped to the db. They are required interface properties that I need to ignore
        builder.Ignore(item => item.CreatedOnUtc);
        builder.Ignore(item => item.UpdatedOnUtc);
        // ServiceSiteId is never read from or written to this table, so after a reload it holds
        // its default value.
        builder.Ignore(item => item.ServiceSiteId);
        builder.Ignore(item => item.IsLocallyAdded);


        builder
            .HasOne(sss => sss.ServiceGroup)
            .WithMany()
            .HasForeignKey(sss => sss.ServiceGroupId)
            .OnDelete(DeleteBehavior.SetNull);

        builder
            .HasOne(sss => sss.ClientVendor)
            .WithMany()
            .HasForeignKey(sss => sss.ClientVendorId)
            .OnDelete(DeleteBehavior.SetNull);

        builder
            .HasOne(sss => sss.ServiceLevel)
            .WithMany()
            .HasForeignKey(sss => sss.ServiceLevelId)
            .OnDelete(DeleteBehavior.SetNull);

        builder
            .HasOne(sss => sss.ServiceAgreement)
            .WithMany()
            .HasForeignKey(sss => sss.ServiceAgreementId)
            .OnDelete(DeleteBehavior.SetNull);


    }
}
