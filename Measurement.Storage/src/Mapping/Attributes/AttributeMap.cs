/*
 * Maps Attribute, aliased to avoid a clash with System.Attribute, to the Attribute table by
 * convention.
 */
using MeasurementCommon.Domain.Models.Attributes;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.Linq.Expressions;
using Attribute = MeasurementCommon.Domain.Models.Attributes.Attribute;

namespace Measurement.Storage.Mapping.Attributes
{
    internal class AttributeMap : IEntityTypeConfiguration<Attribute>
    {
        public void Configure(EntityTypeBuilder<Attribute> builder)
        {
            builder.ToTable("Attribute");

            // IsLocallyAdded lives only in memory and is lost once an entity is reloaded.
            builder.Ignore(item => item.IsLocallyAdded);
        }
    }
}
