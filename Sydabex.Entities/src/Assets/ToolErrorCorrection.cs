/*
 * One correction point for a tool range: an input, an output and a deviation.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Assets
{
    public class ToolErrorCorrection : BaseEntity
    {
        public double Input { get; set; }
        public double Output { get; set; }
        public int ToolRangeId { get; set; }
        public decimal Deviation { get; set; }

        public virtual ToolRange ToolRange { get; set; }
    }
}
