/*
 * Maps Site to the Site table and links each site to a company.
 */
using MeasurementCommon.Domain.Models.Companies;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace Measurement.Storage.Mapping.Companies
{
    internal class SiteMap : IEntityTypeConfiguration<Site>
    {
        #region Methods
        public void Configure(EntityTypeBuilder<Site> builder)
        {
            #region ToTable
            builder.ToTable("Site");
            #endregion

            #region Relationships
            // Deleting a company does not delete its sites; it sets their CompanyId to null.
            builder.HasOne(s => s.Company)
                .WithMany(c => c.Sites)
                .HasForeignKey(s => s.CompanyId)
                .OnDelete(DeleteBehavior.SetNull);
            #endregion

            builder.Ignore(item => item.IsLocallyAdded);
        }
        #endregion
    }
}
