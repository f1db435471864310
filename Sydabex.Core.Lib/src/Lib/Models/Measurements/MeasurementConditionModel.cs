using System;
using System.Collections.Generic;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// The environment condition of a measurement (or the sandbox draft of an order item), with its factors.
    /// </summary>
    public class MeasurementConditionModel
    {
        public int Id { get; set; }
        public bool Sandbox { get; set; }
        public DateTime? LastModifiedOnUtc { get; set; }
        public List<MeasurementConditionFactorModel> MeasurementConditionFactors { get; set; }
    }
}
