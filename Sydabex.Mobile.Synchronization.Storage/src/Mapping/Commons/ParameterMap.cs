using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;

namespace Sydabex.Mobile.Synchronization.Storage.Mapping.Commons
{
    /// <summary>
    /// Class ParameterMap.
    /// </summary>
    public class ParameterMap : IEntityTypeConfiguration<Parameter>
    {
        /// <summary>
        /// Configures the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public void Configure(EntityTypeBuilder<Parameter> builder)
        {
            // Parameter is mapped only by table name. Key, columns and relationships follow
            // conventions, so the name must match the table already present in the local store.
            builder.ToTable("Parameter");
        }
    }
}
