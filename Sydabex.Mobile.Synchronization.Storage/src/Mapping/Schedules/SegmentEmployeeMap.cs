/*
 * Maps SegmentEmployee to its table with Id as a primary key generated when a row is added.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Schedules;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Schedules
{
    public class SegmentEmployeeMap : IEntityTypeConfiguration<SegmentEmployee>
    {
        /// <summary>
        /// Configures the builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<SegmentEmployee> builder)
        {
            //Table name mapping
            builder.ToTable(@"SegmentEmployee");
            // The key is declared explicitly on Id.
            builder.HasKey(s => s.Id);
            // Added entities should leave Id at its default so that saving assigns a generated
            // value.
            builder.Property(s => s.Id).ValueGeneratedOnAdd();
        }
    }
}
