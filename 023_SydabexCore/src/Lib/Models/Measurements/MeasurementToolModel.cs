using System;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// A tool chosen for a measurement point (MeasurementTool row).
    /// </summary>
    public class MeasurementToolModel
    {
        public int Id { get; set; }
        public int? ToolId { get; set; }
        public bool RequiredSecurityVerification { get; set; }
        public DateTime? ItemCompletionDate { get; set; }
    }
}
