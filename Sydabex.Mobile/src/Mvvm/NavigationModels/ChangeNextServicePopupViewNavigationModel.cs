/*
 * Next-service navigation data; schedule id, date and forward segment id are nullable, while the
 * record and order item ids default to 0.
 */
using System;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class ChangeNextServicePopupViewNavigationModel : BaseNavigationData
    {
        public int AssetServiceRecordId { get; set; }
        public int? ServiceScheduleId { get; set; }
        public DateTime? NextServiceDate { get; set; }
        public int? ForwardSegmentId { get; set; }
        public int ServiceOrderItemId { get; set; }
    }
}
