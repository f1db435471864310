/*
 * Popup payload naming the tool, measurement point and measurement batch ids involved in
 * unassigning a primary tool.
 */
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class UnassignPrimaryToolPopupViewNavigationModel : BaseNavigationData
    {
        public int ToolId { get; set; }

        public int MeasurementPointId { get; set; }

        public int MeasurementBatchId { get; set; }
    }
}
