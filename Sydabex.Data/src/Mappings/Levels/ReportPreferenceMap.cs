/*
 * Maps ReportPreference to its table with a generated key and optional links to a report
 * definition, a client vendor and a service level.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels
{
    public class ReportPreferenceMap : IEntityTypeConfiguration<ReportPreference>
    {
        public void Configure(EntityTypeBuilder<ReportPreference> builder)
        {
            builder.ToTable("ReportPreference");
            builder.HasKey(rp => rp.Id);

            builder.Property(rp => rp.Id).ValueGeneratedOnAdd();
            // SetNull keeps the preference when its report definition, client or service level is
            // deleted and clears only that foreign key, so these three key properties must accept
            // null.
            builder.HasOne<ReportDefinition>(rp => rp.ReportDefinition).WithMany(rd => rd.ReportPreferences).HasForeignKey(rp => rp.ReportDefinitionId).OnDelete(DeleteBehavior.SetNull);
            builder.HasOne<ClientVendor>(client => client.Client).WithMany(rd => rd.ReportPreferences).HasForeignKey(client => client.ClientId).OnDelete(DeleteBehavior.SetNull);
            builder.HasOne<ServiceLevel>(sl => sl.ServiceLevel).WithMany(rd => rd.ReportPreferences).HasForeignKey(sl => sl.ServiceLevelId).OnDelete(DeleteBehavior.SetNull);
        }
    }
}
