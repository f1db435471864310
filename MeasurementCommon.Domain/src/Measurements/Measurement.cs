using System;
using System.Collections.Generic;
using MeasurementCommon.Domain.Models.Orders;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.Measurements;

namespace MeasurementCommon.Domain.Models.Measurements
{
    /// <summary>
    /// Result for one channel at one measurement point within a batch. Most calculated values keep
    /// a rounded value, a raw value, an error marker and a decimal places count side by side.
    /// </summary>
    public class Measurement : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, IRowVersion, ILogMetadata
    {
        #region Readings

        /// <summary>
        /// Used to store the description of the reading values (multiple) and respective uncertainty measurementUncertainty etc.
        /// </summary>
        public string Values { get; set; }
        /// <summary>
        /// The number of decimal places to use when displaying values.
        /// </summary>
        public int? ValuesDecimalPlaces { get; set; }
        /// <summary>
        /// Additional information for the Values that can not be encoded in the Values field.
        /// 
        /// It's meant to show symbols like "&lt;" and supports "&lt;{number}"
        /// </summary>
        public string ValuesErrors { get; set; }

        #endregion // Readings

        #region Readings Calculated values

        /// <summary>
        /// Rounded and raw values are stored separately, so display rounding never feeds back into
        /// later calculations.
        /// </summary>
        public double? Mean { get; set; }
        public double? MeanRaw { get; set; }
        public string MeanErrors { get; set; }
        public int? MeanDecimalPlaces { get; set; }
        /// <summary>
        /// Decimal rather than double, filled when points are repeated for hysteresis.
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

        #endregion // Readings Calculated values

        #region Specification Values

        /// <summary>
        /// Specification and ratio values. The "Raw", "Errors" and "DecimalPlaces" companions
        /// follow the same pattern as Mean.
        /// </summary>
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

        #endregion // Specification Values

        #region Other Values

        /// <summary>
        /// Percentage value of error used for CV
        /// </summary>
        public double? Error { get; set; }
        /// <summary>
        /// The measurement uncertainty to be used when MUVaries by rule type is set to Other.
        /// This is used to perform velocity measurements.
        /// 
        /// It also used to create evaluations for services that are NOT calibrations.
        /// </summary>
        public double? LabMU { get; set; }
        /// <summary>
        /// Guard band outcome. All of these stay null until a guard band calculation has run.
        /// </summary>
        public bool? GuardBandIsValid { get; set; }
        public bool? GuardBandResult { get; set; }
        public string GuardBandString { get; set; }
        public decimal? GuardBandMin { get; set; }
        public decimal? GuardBandMax { get; set; }
        public double? CalculatedUncertainty { get; set; }
        public string DisplayUncertainty { get; set; }
        public string AccuracyClass { get; set; }
        public decimal? AccuracyClassMin { get; set; }
        public decimal? AccuracyClassMax { get; set; }
        /// <summary>
        /// New measurements start as Pending; see CreateMeasurements.
        /// </summary>
        public MeasurementResult Result { get; set; }

        /// <summary>
        /// The reading channel
        /// </summary>
        public int? Channel { get; set; }
        /// <summary>
        /// Set to keep the uncertainty budget from being changed.
        /// </summary>
        public bool LockUncertaintyBudget { get; set; }

        #endregion // Other Values

        #region Standard Properties

        /// <summary>
        /// Who last updated the entity.
        /// </summary>
        public int? UpdatedById { get; set; }

        /// <summary>
        /// Who last updated the entity.
        /// </summary>
        public string UpdatedBy { get; set; }

        /// <summary>
        /// Date and time of when the entity was last updated.
        /// </summary>
        public DateTime? UpdatedOn { get; set; }

        /// <summary>
        /// Date and time of when the entity was inserted. UTC.
        /// </summary>
        public DateTime CreatedOnUtc { get; set; }

        /// <summary>
        /// Date and time of last entity modification. UTC.
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }

        /// <summary>
        /// This is the SQL Row Version for optimistic concurrency tracking. Only specify
        /// when updating the entity.
        /// </summary>
        public byte[] DataVersion { get; set; }

        #endregion // Standard Properties

        #region Common

        /// <summary>
        /// The identifier for the measurement batch.
        /// </summary>
        public int MeasurementBatchId { get; set; }
        /// <summary>
        /// The identifier for the measurement point
        /// </summary>
        public int MeasurementPointId { get; set; }
        /// <summary>
        /// The identifier for the service order item
        /// </summary>
        public int ServiceOrderItemId { get; set; }
        /// <summary>
        /// Obsolete tool links, kept only so that existing data and mappings still load.
        /// </summary>
        [Obsolete]
        public int? MeasurementToolId { get; set; }
        [Obsolete]
        public int? MeasurementAdditionalToolId { get; set; }
        /// <summary>
        /// The identifier for the measurement condition
        /// </summary>
        public int? MeasurementConditionId { get; set; }
        /// <summary>
        /// The identifier for the measurement uncertainty budget - used to save transformed diagrams.
        /// </summary>
        public int? UncertaintyBudgetId { get; set; }

        #endregion // Common

        #region Navigation Properties

        /// <summary>
        /// Virtual navigation properties; they are null unless they have been loaded.
        /// </summary>
        public virtual ServiceOrderItem ServiceOrderItem { get; set; }
        [Obsolete]
        public virtual MeasurementTool MeasurementTool { get; set; }
        [Obsolete]
        public virtual MeasurementTool MeasurementAdditionalTool { get; set; }
        public virtual MeasurementBatch MeasurementBatch { get; set; }
        public virtual MeasurementCondition MeasurementCondition { get; set; }
        public virtual MeasurementPoint MeasurementPoint { get; set; }

        #endregion // Navigation Properties

        #region ILogMetadata

        /// <summary>
        /// Metadata for the entity. A summary of some fields useful when querying for log data.
        /// </summary>
        public string GetMetadata()
        {
            // Log summary "item|point".
            return $"{ServiceOrderItemId}|{MeasurementPointId}";
        }

        #endregion // ILogMetadata

        #region Static Functions

        /// <summary>
        /// Create a bunch of measurements. One measurement instance per channel.
        /// </summary>
        /// <param name="createdById">The user that is creating this measurement.</param>
        /// <param name="createdBy">The user that is creating this measurement.</param>
        /// <param name="createdOn">The time at which this entity was created.</param>
        /// <param name="serviceOrderItemId">The service item associated with this measurement.</param>
        /// <param name="channelCount">The number of readings to craete.</param>
        /// <returns>A list of measurements for each readings.</returns>
        public static List<Measurement> CreateMeasurements(int createdById, string createdBy, DateTime createdOn, int serviceOrderItemId, int channelCount)
        {
            // Uses no condition and zero point and batch ids, so the caller must set those before
            // saving.
            return CreateMeasurements(createdById, createdBy, createdOn, null, 0, 0, serviceOrderItemId, channelCount);
        }

        /// <summary>
        /// Create a bunch of measurements. One measurement instance per channel.
        /// </summary>
        /// <param name="createdById">The user that is creating this measurement.</param>
        /// <param name="createdBy">The user that is creating this measurement.</param>
        /// <param name="createdOn">The time at which this entity was created.</param>
        /// <param name="measurementConditionId">The measurement conditions associated with this entity - null or zero to use ServiceOrderItem.AssetServiceRecord.EnvironmentalConditions (default).</param>
        /// <param name="measurementPointId">The measurement point id associated with this measurement.</param>
        /// <param name="measurementBatchId">The measurement batch id associated with this measurement.</param>
        /// <param name="serviceOrderItemId">The service item associated with this measurement.</param>
        /// <param name="channelCount">The number of readings to craete.</param>
        /// <param name="startChannelNumber">The first channel number to create.</param>
        /// <returns>A list of measurements for each readings.</returns>
        public static List<Measurement> CreateMeasurements(int createdById, string createdBy, DateTime createdOn, int? measurementConditionId, int measurementPointId, int measurementBatchId, int serviceOrderItemId, int channelCount, int startChannelNumber = 1)
        {
            // Zero or negative counts become 1, so at least one channel is produced when channels
            // start at 1.
            if (channelCount < 1)
            {
                channelCount = 1;
            }

            // Channels are numbered from startChannelNumber up to channelCount inclusive. For
            // example, a count of 3 with a start of 1 gives channels 1, 2 and 3, and a count of 0
            // gives just channel 1. Audit UTC times and DataVersion are left for persistence.
            var measurements = new List<Measurement>();
            for (int i = startChannelNumber; i <= channelCount; i++)
                measurements.Add(new Measurement
                {   
                    Channel = i,
                    UpdatedBy = createdBy,
                    UpdatedOn = createdOn,
                    UpdatedById = createdById,
                    MeasurementConditionId = measurementConditionId,
                    MeasurementPointId = measurementPointId,
                    MeasurementBatchId = measurementBatchId,
                    ServiceOrderItemId = serviceOrderItemId,
                    Result = MeasurementResult.Pending
                });

            // Measurements are unsaved, and Result is always Pending.
            return measurements;
        }
        #endregion // Static Functions

        /// <summary>
        /// Update the given reading being saved.
        /// </summary>
        public void UpdateReadings(string values, int? channel, string updatedBy, int? updatedById = null)
        {
            // UpdatedOn is not changed here; only the values, the channel and the user are set.
            Values = values;
            Channel = channel;
            UpdatedBy = updatedBy;
            UpdatedById = updatedById;
        }

        /// <summary>
        /// Sets the id to 0 rather than null. Per CreateMeasurements, zero means the asset record's
        /// environmental conditions are used.
        /// </summary>
        public void ResetMeasurementConditionId()
        {
            MeasurementConditionId = 0;
        }

        /// <summary>
        /// Copies readings, statistics, guard band, uncertainty, accuracy class, TOL, TUR, result
        /// and updater fields. Ids other than UncertaintyBudgetId, Channel, Hysteresis-independent
        /// keys, the TAR fields, LockUncertaintyBudget and the UTC audit fields are left unchanged.
        /// A null model throws.
        /// </summary>
        public void CopyFromMeasurementModel(MeasurementModel measurementModel)
        {

            Values = measurementModel.Values;
            ValuesDecimalPlaces = measurementModel.ValuesDecimalPlaces;
            ValuesErrors = measurementModel.ValuesErrors;

            Mean = measurementModel.Mean;
            MeanRaw = measurementModel.MeanRaw;
            MeanErrors = measurementModel.MeanErrors;
            MeanDecimalPlaces = measurementModel.MeanDecimalPlaces;
            Hysteresis = measurementModel.Hysteresis;
            GuardBandMin = measurementModel.GuardBandMin;
            GuardBandMax = measurementModel.GuardBandMax;
            GuardBandResult = measurementModel.GuardBandResult;
            GuardBandString = measurementModel.GuardBandString;
            GuardBandIsValid = measurementModel.GuardBandIsValid;

            SD = measurementModel.SD;
            SDRaw = measurementModel.SDRaw;
            SDErrors = measurementModel.SDErrors;
            SDDecimalPlaces = measurementModel.SDDecimalPlaces;

            Range = measurementModel.Range;
            Delta = measurementModel.Delta;

            MinValue = measurementModel.MinValue;
            MaxValue = measurementModel.MaxValue;

            Error = measurementModel.Error;

            CV = measurementModel.CV;
            CVRaw = measurementModel.CVRaw;
            CVErrors = measurementModel.CVErrors;
            CVDecimalPlaces = measurementModel.CVDecimalPlaces;

            TOL = measurementModel.TOL;
            TOLRaw = measurementModel.TOLRaw;
            TOLErrors = measurementModel.TOLErrors;
            TOLDecimalPlaces = measurementModel.TOLDecimalPlaces;

            UpdatedBy = measurementModel.UpdatedBy;
            UpdatedById = measurementModel.UpdatedById;
            UpdatedOn = measurementModel.UpdatedOn;

            CMC = measurementModel.CMC;
            CMCComments = measurementModel.CMCComments;
            MU = measurementModel.MU;
            CalculatedUncertainty = measurementModel.CalculatedUncertainty;
            DisplayUncertainty = measurementModel.DisplayUncertainty;
            UncertaintyBudgetId = measurementModel.UncertaintyBudgetId;
            LabMU = measurementModel.LabMU;

            // The model's result overwrites any existing one, including Pending.
            Result = measurementModel.Result;

            AccuracyClass = measurementModel.AccuracyClass;
            AccuracyClassMin = measurementModel.AccuracyClassMin;
            AccuracyClassMax = measurementModel.AccuracyClassMax;

            TUR = measurementModel.TUR;
            TURRaw = measurementModel.TURRaw;
            TURErrors = measurementModel.TURErrors;
            TURDecimalPlaces = measurementModel.TURDecimalPlaces;
        }
    }
}
