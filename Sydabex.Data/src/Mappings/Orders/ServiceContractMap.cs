/*
 * Maps ServiceContract to its own table with a store-generated Id key and a 100-character limit on
 * both Title and PONumber; its link to agreements is configured from the agreement side in
 * ServiceAgreementMap.
 */
using Sydabex.Entities.Orders;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Data.Mappings.Orders
{
    public class ServiceContractMap : IEntityTypeConfiguration<ServiceContract>
    {
        public void Configure(EntityTypeBuilder<ServiceContract> builder)
        {
            builder.ToTable(nameof(ServiceContract));

            builder.HasKey(s => s.Id);
            builder.Property(s => s.Id).ValueGeneratedOnAdd();

            builder.Property(item => item.Title).HasMaxLength(100);
            builder.Property(item => item.PONumber).HasMaxLength(100);
        }
    }
}
