/*
 * Maps SegmentEmployee as a link that assigns an employee to a service schedule segment, with a
 * generated Id key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Schedules;

namespace Sydabex.Data.Mappings.Schedules
{
	public class SegmentEmployeeMap : IEntityTypeConfiguration<SegmentEmployee>
	{
		public void Configure(EntityTypeBuilder<SegmentEmployee> builder)
		{
			builder.ToTable("SegmentEmployee");

			builder.HasKey(s => s.Id);

			builder.Property(s => s.Id)
				 .ValueGeneratedOnAdd();

			// Employee and ServiceScheduleSegment each expose a SegmentEmployees collection.
			// Deleting either the employee or the segment deletes the assignment rows.
			builder.HasOne(item => item.Employee)
					 .WithMany(item => item.SegmentEmployees)
					   .HasForeignKey(item => item.EmployeeId)
					   .OnDelete(DeleteBehavior.Cascade);

			builder.HasOne(item => item.ServiceScheduleSegment)
					 .WithMany(item => item.SegmentEmployees)
					   .HasForeignKey(item => item.ServiceScheduleSegmentId)
					   .OnDelete(DeleteBehavior.Cascade);
		}
	}
}
