/*
 * One correction point on a tool range, pairing a double input with a double output and a decimal
 * deviation.
 */
namespace MeasurementCommon.Domain.Models.Tools
{
    public class ToolErrorCorrection : BaseMeasurementCommonEntity<int>
    {
        public double Input { get; set; }
        public double Output { get; set; }
        public int ToolRangeId { get; set; }
        public decimal Deviation { get; set; }

        public virtual ToolRange ToolRange { get; set; }
    }
}
