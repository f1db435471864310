/*
 * Query result pairing a service agreement item with its service plan name, optional schedule
 * segment, and count of children.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Agreements
{
    public class AgreementItemServicePlanView : IQueryView
    {
        public int ServiceAgreementItemId { get; set; }
        public string ServiceDescription { get; set; }
        public int? ScheduleSegmentId { get; set; }
        public string ServicePlanName { get; set; }
        public int ChildrenCount { get; set; }
    }
}
