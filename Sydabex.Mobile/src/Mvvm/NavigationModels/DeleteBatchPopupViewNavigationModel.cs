/*
 * Order item navigation data identifying which measurement batch, and of which batch type, a
 * delete popup targets.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class DeleteBatchPopupViewNavigationModel : BaseOrderItemNavigationData
    {        
        public int MeasurementBatchId { get; set; }
        public MeasurementBatchType BatchType { get; set; }
    }
}
