/*
 * Maps Manufacturer to the Manufacturer table, with all other columns chosen by convention.
 */
using MeasurementCommon.Domain.Models.Catalog;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace Measurement.Storage.Mapping.Catalog
{
    public class ManufacturerMap : IEntityTypeConfiguration<Manufacturer>
    {
        public void Configure(EntityTypeBuilder<Manufacturer> builder)
        {
            builder.ToTable("Manufacturer");

            // IsLocallyAdded has no column and is reset to its default on load.
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
