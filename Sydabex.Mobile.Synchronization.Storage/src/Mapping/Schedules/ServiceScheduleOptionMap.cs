/*
 * Maps the ServiceScheduleOption entity to a table named ServiceScheduleOption.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Schedules;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Schedules
{
    /// <summary>
    /// Only the table name is configured; all other mapping is left to conventions.
    /// </summary>
    public class ServiceScheduleOptionMap : IEntityTypeConfiguration<ServiceScheduleOption>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceScheduleOption> builder)
        {
            //Table name mapping
            builder.ToTable(@"ServiceScheduleOption");
        }
    }
}
