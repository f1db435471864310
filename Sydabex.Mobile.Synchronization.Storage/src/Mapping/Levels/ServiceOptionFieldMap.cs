/*
 * Gives EF Core the table name for ServiceOptionField entities when this configuration is applied
 * to the model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServiceOptionFieldMap : IEntityTypeConfiguration<ServiceOptionField>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceOptionField> builder)
        {
            // Everything else about the mapping, including the key, follows EF Core conventions.
            builder.ToTable("ServiceOptionField");
        }
    }
}
