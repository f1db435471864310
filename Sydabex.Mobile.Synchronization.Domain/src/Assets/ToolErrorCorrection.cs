/*
 * Entity pairing an Input with an Output and a Deviation for one ToolRange, found only through
 * ToolRangeId.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Assets
{
    public class ToolErrorCorrection : BaseEntity
    {
        public double Input { get; set; }
        public double Output { get; set; }
        public int ToolRangeId { get; set; }
        public decimal Deviation { get; set; }
    }
}
