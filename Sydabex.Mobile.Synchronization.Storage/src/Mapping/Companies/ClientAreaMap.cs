/*
 * Maps ClientArea entities to their table for EF Core when the model is being built.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Companies
{
    public class ClientAreaMap : IEntityTypeConfiguration<ClientArea>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ClientArea> builder)
        {
            // This is the only setting, so EF Core conventions determine the primary key and the
            // relationships.
            builder.ToTable("ClientArea");
        }
    }
}
