/*
 * Registers the ClientServiceLevelParameter entity with Entity Framework Core under a table of the
 * same name; keys, columns and relationships follow conventions, since nothing else is set.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels;

public class ClientServiceLevelParameterMap : IEntityTypeConfiguration<ClientServiceLevelParameter>
{
    public void Configure(EntityTypeBuilder<ClientServiceLevelParameter> builder) =>
        // Table Name
        _ = builder.ToTable("ClientServiceLevelParameter");
}
