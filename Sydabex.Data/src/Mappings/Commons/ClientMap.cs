/*
 * Maps Client to the Client table with a key generated on insert. Columns and relationships beyond
 * the key are left to EF Core conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Commons;

namespace Sydabex.Data.Mappings.Commons
{
    public class ClientMap : IEntityTypeConfiguration<Client>
    {
        public void Configure
            (EntityTypeBuilder<Client> builder)
        {
            builder.ToTable("Client");

            builder.HasKey(client => client.Id);
            builder.Property(b => b.Id).ValueGeneratedOnAdd();

        }
    }
}
