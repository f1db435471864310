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
        public DateTime? NextServiceDate { get; set; }
        public string ToolTypeName { get; set; }

        /// <summary>
        /// The tool's service is past due on the day the item was completed, or today while it is open.
        /// </summary>
        public bool IsExpired()
        {
            return NextServiceDate.HasValue && NextServiceDate.Value.Date < (ItemCompletionDate ?? DateTime.Now).Date;
        }
    }
}
