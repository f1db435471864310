/*
 * Maps ServiceScheduleOption as a link between a service option and a schedule segment, keyed by a
 * generated Id.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Schedules;

namespace Sydabex.Data.Mappings.Schedules
{
	public class ServiceScheduleOptionMap : IEntityTypeConfiguration<ServiceScheduleOption>
	{
		public void Configure(EntityTypeBuilder<ServiceScheduleOption> builder)
		{
			builder.ToTable("ServiceScheduleOption");

			builder.HasKey(ssso => ssso.Id);

			builder.Property(ssso => ssso.Id)
				.ValueGeneratedOnAdd();

			// Each row appears in both ServiceOption.ServiceScheduleOptions and
			// ServiceScheduleSegment.ServiceScheduleOptions, and deleting either parent deletes
			// it.
			builder.HasOne(ssso => ssso.ServiceOption)
					  .WithMany(serviceOption => serviceOption.ServiceScheduleOptions)
					.HasForeignKey(ssso => ssso.ServiceOptionId)
					  .OnDelete(DeleteBehavior.Cascade);

			builder.HasOne(ssso => ssso.ServiceScheduleSegment)
			  .WithMany(o => o.ServiceScheduleOptions)
			  .HasForeignKey(ssso => ssso.ServiceScheduleSegmentId)
			  .OnDelete(DeleteBehavior.Cascade);
		}
	}
}
