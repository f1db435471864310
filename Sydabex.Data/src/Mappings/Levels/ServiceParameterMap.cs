/*
 * Maps ServiceParameter to its table with a generated key, under a ServiceMeasurement.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels;

public class ServiceParameterMap : IEntityTypeConfiguration<ServiceParameter>
{
    public void Configure(EntityTypeBuilder<ServiceParameter> builder)
    {
        builder.ToTable("ServiceParameter");
        builder.HasKey(item => item.Id);
        builder.Property(item => item.Id).ValueGeneratedOnAdd();

        // Deleting a ServiceMeasurement deletes its parameters. Through ServiceOptionParameterMap,
        // it also deletes every join row that points at those parameters.
        builder.HasOne(item => item.ServiceMeasurement).WithMany(item => item.ServiceParameters).HasForeignKey(item => item.ServiceMeasurementId).OnDelete(DeleteBehavior.Cascade);
    }
}
