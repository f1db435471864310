/*
 * Maps Station to the Station table, with all other columns chosen by convention.
 */
using MeasurementCommon.Domain.Models.Companies;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace Measurement.Storage.Mapping.Companies
{
    internal class StationMap : IEntityTypeConfiguration<Station>
    {
        public void Configure(EntityTypeBuilder<Station> builder)
        {
            builder.ToTable("Station");

            // IsLocallyAdded has no column and reads back as its default.
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
