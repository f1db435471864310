/*
 * Names the service order to copy and which optional parts go along: the measurement form, the
 * technician assignments and the tool. The constructor requires all four values, though the public
 * setters still allow them to be changed afterwards.
 */
namespace Sydabex.Services.Descriptors.Orders
{
    public class CopyServiceOrderDescriptor
    {
        public int ServiceOrderId { get; set; }

        public bool IsCopyMeasurementFormSelected { get; set; }

        public bool IsTechnicianAssignmentsSelected { get; set; }

        public bool IsToolSelected { get; set; }

        public CopyServiceOrderDescriptor(int serviceOrderId, bool isCopyMeasurementFormSelected, bool isTechnicianAssignmentsSelected, bool isToolSelected)
        {
            ServiceOrderId = serviceOrderId;
            IsCopyMeasurementFormSelected = isCopyMeasurementFormSelected;
            IsTechnicianAssignmentsSelected = isTechnicianAssignmentsSelected;
            IsToolSelected = isToolSelected;
        }
    }
}
