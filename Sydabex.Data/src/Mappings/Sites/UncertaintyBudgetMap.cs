/*
 * Maps uncertainty budgets to their own table, linked to a site, a technique, a parameter and a
 * company, and fixes the decimal scale of the confidence and coverage factor columns.
 */
using Sydabex.Database.Extensions;
using Sydabex.Entities.Sites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Data.Mappings.Sites
{
    public class UncertaintyBudgetMap : IEntityTypeConfiguration<UncertaintyBudget>
    {
        public void Configure(EntityTypeBuilder<UncertaintyBudget> builder)
        {
            builder.ToTable("UncertaintyBudget");

            builder.HasKey(uBudget => uBudget.Id);

            builder.Property(uBudget => uBudget.Id)
                   .ValueGeneratedOnAdd();

            // Removing a site or a technique keeps the budget and clears SiteId or TechniqueId,
            // while removing its parameter or company deletes the budget.
            builder.HasOne(uBudget => uBudget.Site)
                   .WithMany(site => site.UncertaintyBudgets)
                   .HasForeignKey(uBudget => uBudget.SiteId)
                   .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(uBudget => uBudget.Technique)
                   .WithMany(parameter => parameter.UncertaintyBudgets)
                   .HasForeignKey(uBudget => uBudget.TechniqueId)
                   .OnDelete(DeleteBehavior.SetNull);

            builder.HasOne(uBudget => uBudget.Parameter)
                   .WithMany(parameter => parameter.UncertaintyBudgets)
                   .HasForeignKey(uBudget => uBudget.ParameterId)
                   .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(uBudget => uBudget.Company)
                   .WithMany(parameter => parameter.UncertaintyBudgets)
                   .HasForeignKey(uBudget => uBudget.CompanyId)
                   .OnDelete(DeleteBehavior.Cascade);

            // Precision 18 with scale 12 leaves six digits before the point, so 0.95 fits but
            // 1234567.5 does not.
            builder.Property(uBudget => uBudget.Confidence).HasPrecision(18, 12);

            // Scale 4 leaves fourteen digits before the point and four after it, as in 2.0000.
            builder.Property(uBudget => uBudget.CoverageFactor).HasPrecision(18, 4);

        }
    }
}
