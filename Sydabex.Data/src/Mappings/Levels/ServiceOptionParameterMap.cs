/*
 * Maps ServiceOptionParameter as a join row between one ServiceOption and one ServiceParameter,
 * and each side exposes these rows as ServiceOptionParameters. Deleting either end deletes the
 * row.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels;

public class ServiceOptionParameterMap : IEntityTypeConfiguration<ServiceOptionParameter>
{

    public void Configure(EntityTypeBuilder<ServiceOptionParameter> builder)
    {
        builder.ToTable("ServiceOptionParameter");
        builder.HasKey(item => item.Id);
        builder.Property(item => item.Id).ValueGeneratedOnAdd();
        // No unique index covers the ServiceOptionId and ServiceParameterId pair, so the same
        // option and parameter can be linked by more than one row.
        builder.HasOne(item => item.ServiceOption).WithMany(serviceOption => serviceOption.ServiceOptionParameters).HasForeignKey(item => item.ServiceOptionId).OnDelete(DeleteBehavior.Cascade);
        builder.HasOne(item => item.ServiceParameter).WithMany(serviceParameter => serviceParameter.ServiceOptionParameters).HasForeignKey(item => item.ServiceParameterId).OnDelete(DeleteBehavior.Cascade);
    }
}
