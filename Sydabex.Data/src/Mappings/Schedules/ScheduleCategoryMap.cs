/*
 * Maps ScheduleCategory as a link between a service schedule and a category, keyed by a generated
 * Id. Deleting either side deletes the link rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Schedules;

namespace Sydabex.Data.Mappings.Schedules
{
	public class ScheduleCategoryMap : IEntityTypeConfiguration<ScheduleCategory>
	{
		public void Configure(EntityTypeBuilder<ScheduleCategory> builder)
		{
			builder.ToTable("ScheduleCategory");

			builder.HasKey(item => item.Id);

			builder.Property(b => b.Id)
			.ValueGeneratedOnAdd();

			// ServiceSchedule.ScheduleCategories lists these rows.
			builder.HasOne(item => item.ServiceSchedule)
					 .WithMany(item => item.ScheduleCategories)
					   .HasForeignKey(item => item.ServiceScheduleId)
					   .OnDelete(DeleteBehavior.Cascade);

			// Category keeps no collection of these rows, which is why WithMany takes no argument.
			builder.HasOne(item => item.Category)
					.WithMany()
					.HasForeignKey(item => item.CategoryId)
					.OnDelete(DeleteBehavior.Cascade);
		}
	}
}
