/*
 * Projects environment factor rows into EnvironmentFactorView inside the query, so only the seven
 * copied columns are read. The returned query stays unrun and composable until the caller
 * enumerates it.
 */
using Sydabex.Core.Lib.Measurements.Sandbox;
using Sydabex.Entities.Sites;
using System.Linq;

namespace Sydabex.Data.Extensions
{
    public static class EnvironmentFactorExtension
    {
        public static IQueryable<EnvironmentFactorView> SelectEnvironmentFactorView(this IQueryable<EnvironmentFactor> query)
        {
            return query.Select(item => new EnvironmentFactorView
            {
                FactorId = item.FactorId,
                StationId = item.StationId,
                FactorValue = item.FactorValue,
                FactorUom = item.FactorUom,
                ValidUom = item.ValidUom,
                ValidRangeMin = item.ValidRangeMin,
                ValidRangeMax = item.ValidRangeMax,
            });
        }
    }
}
