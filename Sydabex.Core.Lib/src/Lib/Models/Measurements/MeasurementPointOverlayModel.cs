using System.Collections.Generic;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// A point of an overlaid earlier run (matched by nominal and unit), with its per-channel
    /// measurements.
    /// </summary>
    public class MeasurementPointOverlayModel
    {
        public string UnitOfMeasure { get; set; }

        public decimal? Nominal { get; set; }

        public bool UseExpectedValue { get; set; }

        public decimal? ExpectedValue { get; set; }

        public string ParameterName { get; set; }

        public MultipleChannelLogic ChannelLogic { get; set; }

        public int ParameterId { get; set; }

        public int Readings { get; set; }

        public List<MeasurementOverlayModel> Measurements { get; set; }
    }
}
