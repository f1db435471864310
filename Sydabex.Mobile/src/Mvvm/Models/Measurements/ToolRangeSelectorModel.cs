using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MeasurementCommon.Storage.Views;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Utils;
using Sydabex.Data.Views.ToolRange;

namespace Sydabex.Mobile.Mvvm.Models.Measurements
{
    /// <summary>
    /// Loads the tool ranges that can be chosen for a measurement point (or several points) and
    /// assigns the chosen ranges. Without PointIdsToAssign only MeasurementPointId is used.
    /// </summary>
    public class ToolRangeSelectorModel : BaseModel
    {
        public int MeasurementPointId { get; set; }

        public int[] PointIdsToAssign { get; set; }

        public MeasurementToolType MeasurementToolType { get; set; }

        private int[] PointIds => PointIdsToAssign ?? new[] { MeasurementPointId };

        public Task<ToolRangeSelectionView> GetToolRangeSelectorViewsAsync()
        {
            return DependencyResolver.Resolve<IMeasurementToolService>().GetToolRangeSelectorViewsAsync(PointIds, MeasurementToolType);
        }

        public async Task ApplyToolRangeAsync(int[] toolRangeIds)
        {
            await DependencyResolver.Resolve<IMeasurementCommandService>().ApplyToolRangeToMeasurementPointsAsync(
                MeasurementToolType,
                MeasurementPointToolRangeView.CreateViews(PointIds, toolRangeIds));
        }

        /// <summary>
        /// Decimal places of the resolution as stored ("0.010" gives 3); none gives 0.
        /// </summary>
        public int GetDecimalPointPlacesCount(decimal? resolution)
        {
            return resolution?.ToString(CultureInfo.CurrentCulture).GetDecimalPointPlacesCount() ?? 0;
        }

        /// <summary>
        /// Sets with the same decimal places are updated together.
        /// </summary>
        public async Task UpdateSetDecimalPlacesAsync(List<MeasurementSetDescriptor> descriptors)
        {
            var measurementSetService = DependencyResolver.Resolve<IMeasurementSetService>();

            foreach (var group in descriptors.Where(item => item.DecimalPlaces.HasValue).GroupBy(item => item.DecimalPlaces.Value))
            {
                await measurementSetService.UpdateDecimalPlacesAsync(group.Select(item => item.MeasurementSetId).ToArray(), group.Key);
            }
        }
    }
}
