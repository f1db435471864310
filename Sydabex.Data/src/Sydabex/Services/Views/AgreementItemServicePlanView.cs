/*
 * Mutable data holder with no behaviour, carrying an agreement item's ID, descriptions and child
 * count.
 */
namespace Sydabex.Services.Views
{
    public class AgreementItemServicePlanView
    {
        public int ServiceAgreementItemId { get; set; }
        public string ServiceDescription { get; set; }
        /// <summary>
        /// Nullable, so an item can have no schedule segment.
        /// </summary>
        public int? ScheduleSegmentId { get; set; }
        public string ServicePlanName { get; set; }
        public int ChildrenCount { get; set; }
    }
}
