using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    /// <summary>
    /// Maps ServiceOptionPrice to its own table; the rest follows EF Core conventions.
    /// </summary>
    public class ServiceOptionPriceMap : IEntityTypeConfiguration<ServiceOptionPrice>
    {
        public void Configure(EntityTypeBuilder<ServiceOptionPrice> builder)
        {
            builder.ToTable("ServiceOptionPrice");
        }
    }
}
