/*
 * Maps the ServiceSchedule entity to a table named ServiceSchedule.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Schedules;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Schedules
{
    /// <summary>
    /// The table name is fixed explicitly; keys and relations follow conventions.
    /// </summary>
    public class ServiceScheduleMap : IEntityTypeConfiguration<ServiceSchedule>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceSchedule> builder)
        {
            //Table name mapping
            builder.ToTable(@"ServiceSchedule");
        }
    }
}
