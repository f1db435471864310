/*
 * Maps the ServiceOption table with a database-generated Id and a cascade link into the owning
 * service group's ServiceOptions. It adds an index on PriceByAttribute for filtering on that
 * column. Deleting an option also deletes its ServiceOptionField rows.
 */
#region << Using >>

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Entities.Levels;

#endregion


namespace Sydabex.Data.Mappings.Levels
{
    public class ServiceOptionMap : IEntityTypeConfiguration<ServiceOption>
	{
		public void Configure(EntityTypeBuilder<ServiceOption> builder)
		{

            builder.ToTable("ServiceOption");

			
			// Key
			builder.HasKey(so => so.Id);
			builder.Property(so => so.Id).ValueGeneratedOnAdd();
		
			// Relationships

			builder.HasOne(so => so.ServiceGroup)
					.WithMany(sg => sg.ServiceOptions)
					.HasForeignKey(so => so.ServiceGroupId)
                    .OnDelete(DeleteBehavior.Cascade);

            builder.HasIndex(item => item.PriceByAttribute);

        }
	}
}
