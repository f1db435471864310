/*
 * Gives EF Core the table name for Department entities when this configuration is applied to the
 * model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Companies
{
    public class DepartmentMap : IEntityTypeConfiguration<Department>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Department> builder)
        {
            // EF Core conventions supply everything else, including the primary key and any
            // relationships.
            builder.ToTable("Department");
        }
    }
}
