/*
 * Maps ClientServiceLevelParameter rows to their own table with a database-generated key. Each row
 * is tied to one client vendor, one service level and one service parameter, and each of those
 * parents lists its rows in a ClientServiceLevelParameters collection. Deleting any one of the
 * three parents deletes the rows that reference it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels
{
    public class ClientServiceLevelParameterMap : IEntityTypeConfiguration<ClientServiceLevelParameter>
    {
        public void Configure(EntityTypeBuilder<ClientServiceLevelParameter> builder)
        {
            builder.ToTable("ClientServiceLevelParameter");
            builder.HasKey(s => s.Id);

            builder.Property(s => s.Id).ValueGeneratedOnAdd();

            // The cascade rule repeats on all three relationships, so a row is removed as soon as
            // any single parent goes, not only when all of them do.
            builder.HasOne<ClientVendor>(cs => cs.Client).WithMany(standard => standard.ClientServiceLevelParameters).HasForeignKey(cs => cs.ClientId)
                .OnDelete(DeleteBehavior.Cascade);
            builder.HasOne<ServiceLevel>(cs => cs.ServiceLevel).WithMany(standard => standard.ClientServiceLevelParameters).HasForeignKey(cs => cs.ServiceLevelId)
                .OnDelete(DeleteBehavior.Cascade);
            builder.HasOne<ServiceParameter>(cs => cs.ServiceParameter).WithMany(standard => standard.ClientServiceLevelParameters).HasForeignKey(cs => cs.ServiceParameterId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
