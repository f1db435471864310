/*
 * Maps the ServiceScheduleSegment entity to a table named ServiceScheduleSegment.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Schedules;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Schedules
{
    /// <summary>
    /// Only the table name is set, so the segment's keys and links follow Entity Framework Core
    /// conventions.
    /// </summary>
    public class ServiceScheduleSegmentMap : IEntityTypeConfiguration<ServiceScheduleSegment>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceScheduleSegment> builder)
        {
            //Table name mapping
            builder.ToTable(@"ServiceScheduleSegment");
        }
    }
}
