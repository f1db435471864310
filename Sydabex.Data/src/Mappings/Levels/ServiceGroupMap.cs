/*
 * Configures the ServiceGroup table with a database-generated Id and cascade links to the owning
 * company and service category. It also adds single-column indexes for lookups and filters.
 * Deleting a company or category removes its groups. Through the other mappings in this namespace,
 * that also removes each group's parts, requests, reports, charges, levels, options and
 * measurements.
 */
#region << Using >>

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

#endregion


namespace Sydabex.Data.Mappings.Levels
{
    public class ServiceGroupMap : IEntityTypeConfiguration<ServiceGroup>
	{
		public void Configure(EntityTypeBuilder<ServiceGroup> builder)
		{

            builder.ToTable("ServiceGroup");

			// Props
			builder.HasKey(s => s.Id);
            builder.Property(s => s.Id).ValueGeneratedOnAdd();
			builder.HasIndex(s => s.ServiceGroupName);

			builder.HasOne(s => s.Company)
				.WithMany(company => company.ServiceGroups)
				.HasForeignKey(s => s.CompanyId)
				.OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(s => s.ServiceCategory)
                .WithMany(s => s.ServiceGroups)
                .HasForeignKey(s => s.ServiceCategoryId)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasIndex(s => s.Visibility);

            builder.HasIndex(s => s.IsDeleted);

            builder.HasIndex(s => s.IsServiceTemplate);

            builder.HasIndex(s => s.IsAllSites);
        }
    }
}
