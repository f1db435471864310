/*
 * Maps environments to the Environment table with a database-generated key; each environment
 * belongs to a site through SiteId, so deleting the site deletes its environments.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Data.Mappings.Sites
{
    public class EnvironmentMap : IEntityTypeConfiguration<Sydabex.Entities.Sites.Environment>
    {
        public void Configure(EntityTypeBuilder<Sydabex.Entities.Sites.Environment> builder)
        {
            builder.ToTable("Environment");

            builder.HasKey(s => s.Id);

            // The database fills Id when a row is inserted, so new environments are added without
            // setting it.
            builder.Property(s => s.Id)
                   .ValueGeneratedOnAdd();

            builder.HasOne(env => env.Site)
                .WithMany(site => site.Environments)
                .HasForeignKey(env => env.SiteId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
