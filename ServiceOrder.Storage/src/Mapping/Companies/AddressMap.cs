/*
 * Maps Address to a table named Address with conventional columns; the Company and ClientVendor
 * maps use it as a principal without back-collections.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ServiceOrderCommon.Domain.Models.Companies;

namespace ServiceOrder.Storage.Mapping.Companies
{
    public class AddressMap : IEntityTypeConfiguration<Address>
    {
        public void Configure(EntityTypeBuilder<Address> builder)
        {
            builder.ToTable($"{typeof(Address).Name}");
        }
    }
}
