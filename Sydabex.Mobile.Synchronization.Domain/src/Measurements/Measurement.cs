/*
 * Holds one recorded result as a plain data entity with no logic of its own, only values, audit
 * fields and links to other rows. Each result sits under a MeasurementBatch, a MeasurementPoint
 * and a ServiceOrderItem, and their non-nullable ids mean every row carries all three. Links to
 * tools, the condition and the uncertainty budget are optional. Most statistics come in groups
 * sharing a prefix: the value, a Raw copy, an Errors string and a DecimalPlaces count.
 */
using System;
using Sydabex.Core.Entity;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;
using Sydabex.Mobile.Synchronization.Domain.Models.Sites;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Measurements
{
    public class Measurement : BaseEntity, IDataVersion, ILocallyAdded
    {
        /// <summary>
        /// Values is a single string rather than a collection, so a list of readings has to be
        /// packed into it and parsed back out by other code.
        /// </summary>
        public string Values { get; set; }
        public int? ValuesDecimalPlaces { get; set; }
        public string ValuesErrors { get; set; }
        public double? Mean { get; set; }
        public double? MeanRaw { get; set; }
        public string MeanErrors { get; set; }
        public int? MeanDecimalPlaces { get; set; }
        /// <summary>
        /// Hysteresis is decimal while the neighbouring statistics are double, so moving a value
        /// between them needs an explicit cast in C#.
        /// </summary>
        public decimal? Hysteresis { get; set; }
        public double? SD { get; set; }
        public double? SDRaw { get; set; }
        public string SDErrors { get; set; }
        public int? SDDecimalPlaces { get; set; }
        public double? CV { get; set; }
        public double? CVRaw { get; set; }
        public string CVErrors { get; set; }
        public int? CVDecimalPlaces { get; set; }
        public double? CMC { get; set; }
        public string CMCComments { get; set; }
        public double? TOL { get; set; }
        public double? TOLRaw { get; set; }
        public string TOLErrors { get; set; }
        public int? TOLDecimalPlaces { get; set; }
        public double? Range { get; set; }
        public double? Delta { get; set; }
        public double? MU { get; set; }
        public double? TUR { get; set; }
        public double? TURRaw { get; set; }
        public string TURErrors { get; set; }
        public int? TURDecimalPlaces { get; set; }
        public double? TAR { get; set; }
        public double? TARRaw { get; set; }
        public string TARErrors { get; set; }
        public int? TARDecimalPlaces { get; set; }
        public double? MaxValue { get; set; }
        public double? MinValue { get; set; }
        public double? Error { get; set; }
        public double? LabMU { get; set; }
        public double? CalculatedUncertainty { get; set; }
        public string DisplayUncertainty { get; set; }

        public string AccuracyClass { get; set; }
        /// <summary>
        /// AccuracyClassMin and AccuracyClassMax are decimal, like the ranges and tolerances on
        /// MeasurementPoint, not double like the statistics above.
        /// </summary>
        public decimal? AccuracyClassMin { get; set; }
        public decimal? AccuracyClassMax { get; set; }

        public MeasurementResult Result { get; set; }
        public int? Channel { get; set; }
        public bool LockUncertaintyBudget { get; set; }

        public int? UpdatedById { get; set; }

        public string UpdatedBy { get; set; }

        /// <summary>
        /// UpdatedOn is nullable and has no Utc suffix, unlike UpdatedOnUtc below. The two are
        /// separate values, and nothing here keeps them in step.
        /// </summary>
        public DateTime? UpdatedOn { get; set; }

        /// <summary>
        /// These non-nullable timestamps read DateTime.MinValue if they are never assigned.
        /// </summary>
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        public int MeasurementBatchId { get; set; }
        public int MeasurementPointId { get; set; }
        public int ServiceOrderItemId { get; set; }
        /// <summary>
        /// Each id pairs by name with a navigation property below, and the nullable ids make the
        /// tool, condition and budget links optional.
        /// </summary>
        public int? MeasurementToolId { get; set; }
        public int? MeasurementAdditionalToolId { get; set; }
        public int? MeasurementConditionId { get; set; }
        public int? UncertaintyBudgetId { get; set; }

        public byte[] DataVersion { get; set; }
        public bool? GuardBandIsValid { get; set; }
        public bool? GuardBandResult { get; set; }
        public string GuardBandString { get; set; }
        public decimal? GuardBandMin { get; set; }
        public decimal? GuardBandMax { get; set; }

        public virtual ServiceOrderItem ServiceOrderItem { get; set; }
        public virtual MeasurementTool MeasurementTool { get; set; }
        /// <summary>
        /// Both tool links have the type MeasurementTool, so they are told apart only by their
        /// names and their separate id properties.
        /// </summary>
        public virtual MeasurementTool MeasurementAdditionalTool { get; set; }
        public virtual MeasurementBatch MeasurementBatch { get; set; }
        public virtual MeasurementCondition MeasurementCondition { get; set; }
        public virtual MeasurementPoint MeasurementPoint { get; set; }
        public virtual UncertaintyBudget UncertaintyBudget { get; set; }

        public bool IsLocallyAdded { get; set; }
    }
}
