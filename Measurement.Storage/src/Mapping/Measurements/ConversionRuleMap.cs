/*
 * Maps ConversionRule to the ConversionRule table with EF Core and leaves four domain properties
 * out of the stored model.
 */
using MeasurementCommon.Domain.Models.ServiceCapabilities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Measurements
{
    internal sealed class ConversionRuleMap : IEntityTypeConfiguration<ConversionRule>
    {
        public void Configure(EntityTypeBuilder<ConversionRule> builder)
        {
            builder.ToTable("ConversionRule");
            // IsLocallyAdded, CompanyId, CreatedOnUtc and UpdatedOnUtc get no columns, so values
            // set on them are neither saved nor loaded.
            builder.Ignore(item => item.IsLocallyAdded).Ignore(item => item.CompanyId).Ignore(item => item.CreatedOnUtc).Ignore(item => item.UpdatedOnUtc);
        }
    }
}
