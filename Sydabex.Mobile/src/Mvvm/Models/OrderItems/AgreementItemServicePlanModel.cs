/*
 * Bindable row for one service agreement item and its plan; unlike the order list properties,
 * IsSelected has no equality guard, so every assignment raises a change notification, even for an
 * unchanged value.
 */
using Sydabex.Mobile.Mvvm.Models;

namespace Sydabex.Mobile.Mvvm.Models.OrderItems
{
   public class AgreementItemServicePlanModel : BaseModel
   {
      public int ServiceAgreementItemId { get; set; }
      public string ServiceDescription { get; set; }
      public int? ScheduleSegmentId { get; set; }
      public string ServicePlanName { get; set; }
      public int ChildrenCount { get; set; }

      private bool _isSelected;
      public bool IsSelected
      {
         get => _isSelected;
         set
         {
            _isSelected = value;
            OnPropertyChanged(nameof(IsSelected));
         }
      }
   }
}
