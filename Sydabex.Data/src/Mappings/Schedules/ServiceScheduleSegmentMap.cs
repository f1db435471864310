/*
 * Maps ServiceScheduleSegment, which belongs to one ServiceSchedule and is deleted with it. A
 * segment may also point to a service agreement, a pricing and a service site.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Schedules;

namespace Sydabex.Data.Mappings.Schedules
{
	public class ServiceScheduleSegmentMap : IEntityTypeConfiguration<ServiceScheduleSegment>
	{
		public void Configure(EntityTypeBuilder<ServiceScheduleSegment> builder)
		{
			builder.ToTable("ServiceScheduleSegment");

			builder.HasKey(sss => sss.Id);

			builder.Property(sss => sss.Id)
				.ValueGeneratedOnAdd();

			// ServiceSchedule.ServiceScheduleSegments lists segments. Deleting a segment in turn
			// deletes its SegmentEmployee and ServiceScheduleOption rows.
			builder.HasOne(sss => sss.ServiceSchedule)
			  .WithMany(serviceSchedule => serviceSchedule.ServiceScheduleSegments)
			  .HasForeignKey(sss => sss.ServiceScheduleId)
			  .OnDelete(DeleteBehavior.Cascade);

			// The three optional links use IsRequired(false) with SetNull, so deleting an
			// agreement, a pricing or a site keeps the segment and only clears that key.
			builder.HasOne(sss => sss.ServiceAgreement)
					.WithMany(sss => sss.ScheduleSegments)
					   .HasForeignKey(sss => sss.ServiceAgreementId)
					   .OnDelete(DeleteBehavior.SetNull)
					   .IsRequired(false);

			builder.HasOne(soi => soi.ServicePricing)
					.WithMany()
					.HasForeignKey(soi => soi.ServicePricingId)
					.OnDelete(DeleteBehavior.SetNull)
					.IsRequired(false);

			builder.HasOne(sss => sss.ServiceSite)
					.WithMany()
					.HasForeignKey(sss => sss.ServiceSiteId)
					.OnDelete(DeleteBehavior.SetNull)
					.IsRequired(false);

		}
	}
}
