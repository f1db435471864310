/*
 * Describes one measurement point: its specification and unit, its reference and range values, its
 * tolerance and precision settings, the measurements taken, its condition factors and up to two
 * tools.
 */
using System.Collections.Generic;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views.Api
{
    public sealed class MeasurementPointUpdateView
    {
        public int MeasurementPointId { get; set; }
        public string SpecificationName { get; set; }
        public string UnitOfMeasure { get; set; }
        /// <summary>
        /// These limits and reference values are nullable decimals, so an absent value stays
        /// distinct from zero.
        /// </summary>
        public decimal? ExpectedValue { get; set; }
        public decimal? BaseValue { get; set; }
        public decimal? TestValue { get; set; }
        public decimal? Nominal { get; set; }
        public decimal? RangeMin { get; set; }
        public decimal? RangeMax { get; set; }
        public string ToleranceType { get; set; }
        public string PrecisionType { get; set; }
        public decimal? Precision { get; set; }
        public decimal? ToleranceMinimum { get; set; }
        public decimal? ToleranceMaximum { get; set; }
        public decimal? Resolution { get; set; }
        /// <summary>
        /// Unlike the other numeric values this one is not nullable, so an omitted value reads as
        /// 0.
        /// </summary>
        public decimal ResolutionCount { get; set; }
        public bool? IsAccredited { get; set; }
        /// <summary>
        /// These collections have no initializer, so they are null until assigned.
        /// </summary>
        public IEnumerable<MeasurementUpdateView> Measurements { get; set; }
        public IEnumerable<MeasurementConditionFactorUpdateView> MeasurementConditionFactors { get; set; }
        /// <summary>
        /// Primary and secondary tools share one type, and either may be null.
        /// </summary>
        public MeasurementToolUpdateView PrimaryMeasurementTool { get; set; }
        public MeasurementToolUpdateView SecondaryMeasurementTool { get; set; }
    }
}
