/*
 * Maps ServiceLevelParameter as the join between service levels and service parameters. Both sides
 * list the join rows through ServiceLevelParamerers. Deleting either a level or a parameter
 * deletes its join rows.
 */
#region << Using >>

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

#endregion


namespace Sydabex.Data.Mappings.Levels
{
    public class ServiceLevelParameterMap : IEntityTypeConfiguration<ServiceLevelParameter>
	{
		public void Configure(EntityTypeBuilder<ServiceLevelParameter> builder)
		{

            builder.ToTable("ServiceLevelParameter");

			
			builder.HasKey(sop => sop.Id);
			// The database generates Id on insert, so new rows are added without assigning it.
			builder.Property(sop => sop.Id).ValueGeneratedOnAdd();

			builder.HasOne(sop => sop.ServiceLevel)
				.WithMany(serviceLevel => serviceLevel.ServiceLevelParamerers)
				.HasForeignKey(assetPoolLog => assetPoolLog.ServiceLevelId)
                .OnDelete(DeleteBehavior.Cascade);

			builder.HasOne(sop => sop.ServiceParameter)
				.WithMany(serviceParameter => serviceParameter.ServiceLevelParamerers)
				.HasForeignKey(assetPoolLog => assetPoolLog.ServiceParameterId)
				.OnDelete(DeleteBehavior.Cascade);
        }
	}
}
