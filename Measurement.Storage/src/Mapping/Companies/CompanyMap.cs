/*
 * Maps Company to the Company table and leaves four properties out of storage.
 */
using MeasurementCommon.Domain.Models.Companies;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace Measurement.Storage.Mapping.Companies
{
    internal class CompanyMap : IEntityTypeConfiguration<Company>
    {
        public void Configure(EntityTypeBuilder<Company> builder)
        {
            builder.ToTable("Company");

            // IsLocallyAdded, both timestamps and ShardingKey get no columns, so none of them
            // survive a save and reload.
            builder.Ignore(item => item.IsLocallyAdded).Ignore(item => item.CreatedOnUtc).Ignore(item => item.UpdatedOnUtc).Ignore(item => item.ShardingKey);
        }
    }
}
