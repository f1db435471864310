/*
 * Order item payload for the tools view. It adds the point view model, the tool type, optional
 * tool type and tool ids, the batch type, and the RetuntToMeasurementForm flag.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class ToolsViewNavigationModel : BaseOrderItemNavigationData
    {
        public MeasurementPointViewModel MeasurementPointViewModel { get; set; }

        public MeasurementToolType MeasurementToolType { get; set; }

        public int? ToolTypeId { get; set; }

        public MeasurementBatchType BatchType { get; set; }

        public bool RetuntToMeasurementForm { get; set; }

        public int? MeasurementToolId { get; set; }
    }
}
