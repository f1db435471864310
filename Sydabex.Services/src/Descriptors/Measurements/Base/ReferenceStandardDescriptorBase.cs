/*
 * Adds a tool id array and a service order item id, with helpers that test the array.
 */
using System.Linq;

namespace Sydabex.Services.Descriptors.Measurements.Base
{
    public abstract class ReferenceStandardDescriptorBase : MeasurementToolDescriptorBase
    {
        public int[] ToolIds { get; set; }

        public bool AnyToolIds()
        {
            // A null array counts as empty, so callers need no separate null check.
            return ToolIds != null && ToolIds.Any();
        }

        public bool EmptyToolIds()
        {
            return !AnyToolIds();
        }

        public int ServiceOrderItemId { get; set; }
    }
}
