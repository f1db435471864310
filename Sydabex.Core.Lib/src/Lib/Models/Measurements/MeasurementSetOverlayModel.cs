using System.Collections.Generic;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// An earlier run of a measurement set (matched by name and tool type), shown as an overlay
    /// next to the current readings.
    /// </summary>
    public class MeasurementSetOverlayModel
    {
        public string MeasurementName { get; set; }

        public int ToolTypeId { get; set; }

        public List<MeasurementPointOverlayModel> MeasurementPoints { get; set; }
    }
}
