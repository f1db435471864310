/*
 * Maps AssetServiceSchedule rows with a generated Id, each of which must belong to one
 * ServiceSchedule.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Schedules;

namespace Sydabex.Data.Mappings.Schedules
{
	public class AssetServiceScheduleMap : IEntityTypeConfiguration<AssetServiceSchedule>
	{
		public void Configure(EntityTypeBuilder<AssetServiceSchedule> builder)
		{
			builder.ToTable("AssetServiceSchedule");

			builder.HasKey(assetServiceSchedule => assetServiceSchedule.Id);

			builder.Property(s => s.Id)
				 .ValueGeneratedOnAdd();

			// IsRequired makes ServiceScheduleId mandatory. The rows show up in
			// ServiceSchedule.AssetServiceSchedules and are deleted with their schedule.
			builder.HasOne(item => item.ServiceSchedule)
					 .WithMany(item => item.AssetServiceSchedules)
					 .HasForeignKey(item => item.ServiceScheduleId)
					 .IsRequired()
					 .OnDelete(DeleteBehavior.Cascade);
		}
	}
}
