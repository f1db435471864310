/*
 * Maps ClientVendor to the ClientVendor table, with all other columns chosen by convention.
 */
using MeasurementCommon.Domain.Models.Clients;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Linq.Expressions;

namespace Measurement.Storage.Mapping.Clients
{
    internal class ClientVendorMap : IEntityTypeConfiguration<ClientVendor>
    {
        public void Configure(EntityTypeBuilder<ClientVendor> builder)
        {
            builder.ToTable("ClientVendor");

            // IsLocallyAdded gets no column and is never saved.
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
