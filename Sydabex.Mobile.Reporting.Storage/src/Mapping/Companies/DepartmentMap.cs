/*
 * Maps the Department entity to the Department table; its one-to-many link to assets is set from
 * the asset side in AssetMap.
 */
using Sydabex.Mobile.Reporting.Domain.Models.Companies;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Mobile.Reporting.Storage.Mapping.Companies
{
    public class DepartmentMap : IEntityTypeConfiguration<Department>
    {
        public void Configure(EntityTypeBuilder<Department> builder)
        {
            builder.ToTable("Department");
        }
    }
}
