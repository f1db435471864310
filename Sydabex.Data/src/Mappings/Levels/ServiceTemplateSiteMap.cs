/*
 * Maps ServiceTemplateSite as a link from a ServiceGroup to a Site, and the link is removed when
 * either of them is deleted.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels;

public class ServiceTemplateSiteMap : IEntityTypeConfiguration<ServiceTemplateSite>
{
    public void Configure(EntityTypeBuilder<ServiceTemplateSite> builder)
    {
        builder.ToTable("ServiceTemplateSite");
        builder.HasKey(s => s.Id);

        builder.HasOne(sc => sc.ServiceGroup).WithMany(sg => sg.ServiceTemplateSites).HasForeignKey(sc => sc.ServiceGroupId).OnDelete(DeleteBehavior.Cascade);
        // Site has no collection back to these rows, hence the empty WithMany().
        builder.HasOne(sc => sc.Site).WithMany().HasForeignKey(sc => sc.SiteId).OnDelete(DeleteBehavior.Cascade);
    }
}
