/*
 * Carries one measurement parameter's row for a chart. It holds the ids linking it to product,
 * service order, item, client vendor, measurement set and parameter, plus the Nominal, Mean and SD
 * statistics, tolerance and resolution settings, reading entry options, and the raw Values string.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Report.Views
{
	public sealed class MeasurementChartView : IQueryView
	{
		public int ProductId
		{ get; set; }

		public int ServiceOrderId
		{ get; set; }

		public int ClientVendorId
		{ get; set; }

		public int ServiceOrderItemId
		{ get; set; }

		public decimal Nominal
		{ get; set; }

		/// <summary>
		/// Mean and SD are double while Nominal and the tolerance values are decimal, so comparing
		/// them needs an explicit conversion.
		/// </summary>
		public double Mean
		{ get; set; }

		public double SD
		{ get; set; }

		public string UnitOfMeasure
		{ get; set; }

		public string AbbreviatedUOM
		{ get; set; }

		public int MeasurementSetId
		{ get; set; }

		public int ParameterId
		{ get; set; }

		/// <summary>
		/// ExpectedValue, ToleranceMin and ToleranceMax are nullable. Nominal and ResolutionCount
		/// are not, so they read as zero when never assigned.
		/// </summary>
		public decimal? ExpectedValue
		{ get; set; }

		public decimal? ToleranceMin
		{ get; set; }

		public decimal? ToleranceMax
		{ get; set; }

		public ToleranceType ToleranceType
		{ get; set; }

		public SpecificationMode SpecificationMode
		{ get; set; }

		public ToleranceMode ToleranceMode
		{ get; set; }

		public ToleranceUnit ToleranceUnit
		{ get; set; }

		public bool UseExpectedValue
		{ get; set; }

		public decimal ResolutionCount
		{ get; set; }

		public decimal? Resolution
		{ get; set; }

		public decimal? Precision
		{ get; set; }

		public PrecisionType PrecisionType
		{ get; set; }

		/// <summary>
		/// Only code in this assembly can assign Readings; every other property can be set from
		/// anywhere.
		/// </summary>
		public int Readings
		{ get; internal set; }

		public string Values
		{ get; set; }

		public ReadingEntryLogic ReadingEntryLogic
		{ get; set; }

		public ReadingEntryMath ReadingEntryMath
		{ get; set; }

		public DoubleSubstitutionSequence DoubleSubstitutionSequence
		{ get; set; }
	}
}
