/*
 * Maps Technique to the Technique table, with one property left out of storage.
 */
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Companies;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Measurement.Storage.Mapping.Companies
{
    internal sealed class TechniqueMap : IEntityTypeConfiguration<Technique>
    {
        #region Methods
        public void Configure(EntityTypeBuilder<Technique> builder)
        {
            #region ToTable
            builder.ToTable("Technique");
            #endregion

            // IsLocallyAdded is never saved, so a reloaded technique has its default value.
            builder.Ignore(item => item.IsLocallyAdded);
        }
        #endregion
    }
}
