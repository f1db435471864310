/*
 * Maps stations to the Station table with a database-generated key; each station belongs to an
 * environment through EnvironmentId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Data.Mappings.Sites
{
    public class StationMap : IEntityTypeConfiguration<Sydabex.Entities.Sites.Station>
    {
        public void Configure(EntityTypeBuilder<Sydabex.Entities.Sites.Station> builder)
        {
            builder.ToTable("Station");

            builder.HasKey(station => station.Id);

            builder.Property(station => station.Id)
                   .ValueGeneratedOnAdd();

            // The cascade completes the chain company, site, environment, station, so deleting any
            // of these removes the stations beneath it.
            builder.HasOne(station => station.Environment)
                .WithMany(env => env.Stations)
                .HasForeignKey(station => station.EnvironmentId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
