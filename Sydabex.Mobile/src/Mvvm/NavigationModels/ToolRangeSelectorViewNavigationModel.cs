/*
 * Payload for the tool range selector: the measurement point id, further point ids to assign, the
 * tool type, and whether the tool manager opened it.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class ToolRangeSelectorViewNavigationModel : BaseNavigationData
    {
        public int MeasurementPointId { get; set; }

        public int[] PointIdsToAssign { get; set; }

        public bool CalledFromToolManager { get; set; }

        public MeasurementToolType MeasurementToolType { get; set; }
    }
}
