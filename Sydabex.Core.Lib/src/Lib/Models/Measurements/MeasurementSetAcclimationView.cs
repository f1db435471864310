using System;
using Sydabex.Core.Lib.Utils;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// Acclimation state of one set: acclimated once the item has been received for AcclimationTime minutes.
    /// </summary>
    public class MeasurementSetAcclimationView
    {
        public int MeasurementSetId { get; set; }
        public int AcclimationTime { get; set; }
        public DateTime ReceivedOn { get; set; }
        public DateTime ClientLocalTime { get; set; }

        public bool IsAcclimated => MeasurementInterfaceUtil.IsAcclimated(ReceivedOn, AcclimationTime, ClientLocalTime);
    }
}
