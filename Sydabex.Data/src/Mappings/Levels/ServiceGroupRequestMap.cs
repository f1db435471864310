/*
 * Maps the ServiceGroupRequest table, linking each request to its service group, whose
 * ServiceGroupRequests collection lists them. Deleting the group deletes its requests.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Mappings.Levels
{
    public class ServiceGroupRequestMap : IEntityTypeConfiguration<ServiceGroupRequest>
	{
		public void Configure(EntityTypeBuilder<ServiceGroupRequest> builder)
		{
            builder.ToTable("ServiceGroupRequest");

            builder.HasKey(s => s.Id);

            builder.HasOne(item => item.ServiceGroup)
                .WithMany(serviceGroup => serviceGroup.ServiceGroupRequests)
                .HasForeignKey(serviceLevel => serviceLevel.ServiceGroupId)
                .OnDelete(DeleteBehavior.Cascade);
        }
	}
}
