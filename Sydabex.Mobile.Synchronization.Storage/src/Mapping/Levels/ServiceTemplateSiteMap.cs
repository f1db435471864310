/*
 * Gives EF Core the table name for ServiceTemplateSite entities when this configuration is applied
 * to the model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Levels
{
    public class ServiceTemplateSiteMap : IEntityTypeConfiguration<ServiceTemplateSite>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<ServiceTemplateSite> builder)
        {
            // This is the only setting, so EF Core conventions supply the key, the columns and the
            // relationships.
            builder.ToTable("ServiceTemplateSite");
        }
    }
}
