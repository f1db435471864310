/*
 * Holds one environmental condition factor: its id, an optional value, name and unit, plus an
 * accepted unit, optional minimum and maximum bounds, and an optional last-modified time in UTC.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Entities;
using System;

namespace Sydabex.Services.Descriptors.Measurements
{
    public sealed class ConditionFactorDescriptor
    {
        public EnvironmentFactors FactorId { get; set; }
        public decimal? FactorValue { get; set; }
        public string FactorName { get; set; }
        public string FactorUom { get; set; }
        public string ValidUom { get; set; }
        public decimal? ValidRangeMin { get; set; }
        public decimal? ValidRangeMax { get; set; }

        public DateTime? LastModifiedOnUtc { get; set; }
    }
}
