/*
 * Adds HasPrecision overloads for nullable and non-nullable decimal properties that set the column
 * type directly.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sydabex.Database.Extensions
{
    /// <summary>
    /// SqlServerModelBuilderExtensions
    /// </summary>
    public static class SqlServerModelBuilderExtensions
    {
        public static PropertyBuilder<decimal?> HasPrecision(this PropertyBuilder<decimal?> builder, int precision, int scale)
        {
            // For example, precision 18 and scale 2 give the column type "decimal(18,2)".
            return builder.HasColumnType($"decimal({precision},{scale})");
        }

        public static PropertyBuilder<decimal> HasPrecision(this PropertyBuilder<decimal> builder, int precision, int scale)
        {
            return builder.HasColumnType($"decimal({precision},{scale})");
        }
    }
}
