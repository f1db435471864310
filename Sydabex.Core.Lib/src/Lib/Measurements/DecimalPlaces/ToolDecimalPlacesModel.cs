using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models.Attributes.ToolAttributes;

namespace Sydabex.Core.Lib.Measurements.DecimalPlaces
{
    /// <summary>
    /// Chooses the decimal places of measurement sets from the attributes of the tools that
    /// measure them.
    /// </summary>
    public class ToolDecimalPlacesModel
    {
        private readonly List<MeasurementDecimalPlacesView> _views;

        public ToolDecimalPlacesModel(List<MeasurementDecimalPlacesView> views)
        {
            _views = views;
        }

        public int[] GetToolIds()
        {
            return _views.Select(item => item.ToolId).Distinct().ToArray();
        }

        public List<string> GetAttributeNames()
        {
            return _views.Select(item => item.AttributeName).Where(item => item.IsNotNullOrWhiteSpace()).Distinct().ToList();
        }

        /// <summary>
        /// Key is the measurement set id, value the decimal places for it. A set measured by more
        /// than one tool gets the smallest count, because its readings cannot be finer than its
        /// coarsest tool. Sets whose tools have no numeric value for the attribute are left out.
        /// </summary>
        public List<KeyValuePair<int, int>> GetBestMatchDecimalPlaces(List<ToolAttributeView> toolAttributes)
        {
            return _views
                .Select(view => new
                {
                    view.MeasurementSetId,
                    DecimalPlaces = toolAttributes
                        .Where(item => item.ToolId == view.ToolId && item.Name == view.AttributeName)
                        .Select(item => item.Value.TryParseNullableInt())
                        .FirstOrDefault(item => item.HasValue)
                })
                .Where(item => item.DecimalPlaces.HasValue)
                .GroupBy(item => item.MeasurementSetId)
                .Select(item => new KeyValuePair<int, int>(item.Key, item.Min(value => value.DecimalPlaces.Value)))
                .ToList();
        }
    }
}
