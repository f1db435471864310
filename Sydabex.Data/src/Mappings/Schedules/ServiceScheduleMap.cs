/*
 * Maps ServiceSchedule with a generated Id. Each schedule is owned by a company and may point to a
 * service agreement item.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Schedules;

namespace Sydabex.Data.Mappings.Schedules
{
	public class ServiceScheduleMap : IEntityTypeConfiguration<ServiceSchedule>
	{
		public void Configure(EntityTypeBuilder<ServiceSchedule> builder)
		{
			builder.ToTable("ServiceSchedule");

			builder.HasKey(s => s.Id);

			builder.Property(s => s.Id)
				 .ValueGeneratedOnAdd();

			// Deleting a company deletes its schedules. The cascades in the segment, category and
			// asset schedule maps then remove the rows that depend on those schedules.
			builder.HasOne(serviceSchedule => serviceSchedule.Company)
					  .WithMany(company => company.ServiceSchedules)
					  .HasForeignKey(serviceSchedule => serviceSchedule.CompanyId)
					  .OnDelete(DeleteBehavior.Cascade);

			// Removing the agreement item keeps the schedule and sets ServiceAgreementItemId to
			// null.
			builder.HasOne(serviceSchedule => serviceSchedule.ServiceAgreementItem)
					  .WithMany()
					  .HasForeignKey(serviceSchedule => serviceSchedule.ServiceAgreementItemId)
					  .OnDelete(DeleteBehavior.SetNull);
		}
	}
}
