using System.Linq;

namespace Sydabex.Core.Shared.Extensions
{
    public static class QueryableExtensions
    {
        /// <summary>
        /// Appends the second sequence keeping duplicates (UNION ALL, where Union gives UNION).
        /// </summary>
        public static IQueryable<T> UnionAll<T>(this IQueryable<T> source, IQueryable<T> other)
        {
            return source.Concat(other);
        }
    }
}
