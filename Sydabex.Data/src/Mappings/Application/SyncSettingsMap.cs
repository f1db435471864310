/*
 * Maps SyncSettings rows to the SyncSettings table, keyed by Id, with the Id value generated by
 * the database when a row is added.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sydabex.Entities.Application;

namespace Sydabex.Data.Mappings.Application
{
    public class SyncSettingsMap : IEntityTypeConfiguration<SyncSettings>
    {
        public void Configure(EntityTypeBuilder<SyncSettings> builder)
        {
            builder.ToTable("SyncSettings");

            builder.HasKey(syncSettings => syncSettings.Id);

            // Because Id is generated on add, a new entity's Id is left unset and is filled in
            // after the insert.
            builder.Property(b => b.Id).ValueGeneratedOnAdd();
        }
    }
}
