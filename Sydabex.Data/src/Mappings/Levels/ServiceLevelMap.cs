/*
 * Maps the ServiceLevel table with a database-generated Id and a required name of up to 200
 * characters. It adds a cascade link to the owning service group and an optional link to a
 * standard.
 */
#region << Using >>

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

#endregion


namespace Sydabex.Data.Mappings.Levels
{
	public class ServiceLevelMap : IEntityTypeConfiguration<ServiceLevel>
	{
		public void Configure(EntityTypeBuilder<ServiceLevel> builder)
		{
            builder.ToTable("ServiceLevel");

            // Key
			builder.HasKey(serviceLevel => serviceLevel.Id);

			builder.Property(serviceLevel => serviceLevel.Id)
					.ValueGeneratedOnAdd();

			// Props
			builder.Property(serviceLevel => serviceLevel.Name)
					.HasMaxLength(200)
					.IsRequired();
			
			builder.Property(serviceLevel => serviceLevel.ServiceLevelCode)
					.HasMaxLength(5);
		
			// Relationships

			builder.HasOne(serviceLevel => serviceLevel.ServiceGroup)
					.WithMany(sl => sl.ServiceLevels)
					.HasForeignKey(serviceLevel => serviceLevel.ServiceGroupId)
                    .OnDelete(DeleteBehavior.Cascade);

			// Because this link is optional, deleting a standard keeps its service levels and sets
			// their StandardId to null. StandardId must therefore be nullable.
			builder.HasOne(serviceLevel => serviceLevel.Standard)
					.WithMany() 
					.HasForeignKey(serviceLevel => serviceLevel.StandardId)
					.IsRequired(false)
					.OnDelete(DeleteBehavior.SetNull);


		}
	}
}
