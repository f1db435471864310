/*
 * Maps ClientClass entities to their table and declares their primary key for EF Core.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Companies
{
    public class ClientClassMap : IEntityTypeConfiguration<ClientClass>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ClientClass> builder)
        {
            // The HasKey call below fixes Id as the primary key whatever EF Core's key-naming
            // conventions would infer, so renaming that property means updating this lambda too.
            builder.ToTable("ClientClass");

            //----------------------------------------------------------
            // Entity key
            builder.HasKey(clientClass => clientClass.Id);
        }
    }
}
