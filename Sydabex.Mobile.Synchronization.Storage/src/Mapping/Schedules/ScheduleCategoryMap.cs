/*
 * Maps ScheduleCategory to its table with Id as the primary key, generated when a row is added.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Schedules;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Schedules
{
    public class ScheduleCategoryMap : IEntityTypeConfiguration<ScheduleCategory>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ScheduleCategory> builder)
        {
            //Table name mapping
            builder.ToTable(@"ScheduleCategory");
            // Id is declared as the key explicitly rather than left to convention.
            builder.HasKey(item => item.Id);
            // New categories should keep Id at its default so that a value is generated on save.
            builder.Property(b => b.Id).ValueGeneratedOnAdd();
        }
    }
}
