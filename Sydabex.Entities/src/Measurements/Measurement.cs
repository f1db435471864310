/*
 * Holds one channel's reading for a service order item. It stores the raw value string and derived
 * statistics such as mean, SD, CV, TUR and TAR, each with its raw figure, error text and decimal
 * places. It also keeps uncertainty and guard-band results and links to the batch, point,
 * condition, tools and uncertainty budget. Static factories build one instance per channel and
 * record the creator in the UpdatedBy fields. The reset methods clear computed data so a
 * measurement can be taken again, and UpdateTechnician records who changed it.
 */
using System;
using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;

using Sydabex.Entities.Orders;
using Sydabex.Entities.Sites;
using Sydabex.Entities.Companies;

using Sydabex.Database.Interfaces;

namespace Sydabex.Entities.Measurements
{
	public class Measurement : BaseEntity, IDataVersion, ILocallyAdded, IUpdatedOnUtc
	{

		#region Constructors
		public Measurement()
		{
		}
		#endregion

		#region Interface Implementations

		// IDataVersion Implementation
		public byte[] DataVersion { get; set; }
		
		// ILocallyAdded Implementation
		public bool IsLocallyAdded { get; set; }

		#endregion
		
		#region Properties
		public int MeasurementBatchId { get; set; }

		public string Values { get; set; }

		public int? ValuesDecimalPlaces { get; set; }

		public string ValuesErrors { get; set; }

		public double? Mean { get; set; }

		public double? MeanRaw { get; set; }

		public string MeanErrors { get; set; }

		public int? MeanDecimalPlaces { get; set; }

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

		public decimal? AccuracyClassMin { get; set; }

		public decimal? AccuracyClassMax { get; set; }

		public MeasurementResult Result { get; set; }

		public int? Channel { get; set; }

		public bool LockUncertaintyBudget { get; set; }
		
		public int? UpdatedById { get; set; }
		
		public string UpdatedBy { get; set; }

		public DateTime? UpdatedOn { get; set; }

		public DateTime CreatedOnUtc { get; set; }

		public DateTime UpdatedOnUtc { get; set; }

		public bool? GuardBandIsValid { get; set; }

		public bool? GuardBandResult { get; set; }

		public string GuardBandString { get; set; }

		public decimal? GuardBandMin { get; set; }

		public decimal? GuardBandMax { get; set; }
		#endregion
		
		#region Navigation Properties

		public int ServiceOrderItemId { get; set; }

		public virtual ServiceOrderItem ServiceOrderItem { get; set; }

		public int? MeasurementToolId { get; set; }

		public virtual MeasurementTool MeasurementTool { get; set; }

		public int? MeasurementAdditionalToolId { get; set; }

		public virtual MeasurementTool MeasurementAdditionalTool { get; set; }

		public virtual MeasurementBatch MeasurementBatch { get; set; }

		public int? MeasurementConditionId { get; set; }

		public virtual MeasurementCondition MeasurementCondition { get; set; }

		public int MeasurementPointId { get; set; }

		public virtual MeasurementPoint MeasurementPoint { get; set; }

		public int? UncertaintyBudgetId { get; set; }

		public virtual UncertaintyBudget UncertaintyBudget { get; set; }
		
		
		public virtual Employee UpdatedByEmployee { get; set; }
		
		#endregion

		#region Immutables

		/// <summary>
		/// Short form for measurements not yet tied to a point or batch. It forwards zero for the
		/// point and batch ids, null for the condition and both tools, and the default start
		/// channel of 1.
		/// </summary>
		public static List<Measurement> CreateMeasurements(int createdById, string createdBy, DateTime createdOn, int serviceOrderItemId, int channelCount)
		{
			return CreateMeasurements(
				createdById: createdById,
				createdBy: createdBy,
				createdOn: createdOn,
				measurementConditionId: null,
				measurementPointId: 0,
				measurementBatchId: 0,
				serviceOrderItemId: serviceOrderItemId,
				channelCount: channelCount,
				measurementToolId: null,
				measurementAdditionalToolId: null);
		}

		/// <summary>
		/// Builds one Measurement per channel, from startChannelNumber through channelCount
		/// inclusive. All of them share the same ids and technician stamp, and each has Result set
		/// to None. Example: channelCount 4 with startChannelNumber 3 gives channels 3 and 4, while
		/// the default start of 1 gives channels 1 to 4.
		/// </summary>
		public static List<Measurement> CreateMeasurements(
			int createdById,
			string createdBy,
			DateTime createdOn,
			int? measurementConditionId,
			int measurementPointId,
			int measurementBatchId,
			int serviceOrderItemId,
			int channelCount,
			int? measurementToolId,
			int? measurementAdditionalToolId,
			int startChannelNumber = 1)
		{
			// A count below 1, such as 0 or a negative number, is raised to 1, so with the default
			// start one measurement on channel 1 is still produced.
			if (channelCount < 1)
			{
				channelCount = 1;
			}

			var measurements = new List<Measurement>();

			// channelCount acts as the last channel number, not as how many to add. A
			// startChannelNumber above it makes the loop skip, and an empty list is returned.
			for (var i = startChannelNumber; i <= channelCount; i++)
			{
				// Creation is recorded in the UpdatedBy, UpdatedOn and UpdatedById fields, while
				// CreatedOnUtc and UpdatedOnUtc are left at their defaults here.
				var measurement = new Measurement
				{
					Channel = i,
					UpdatedBy = createdBy,
					UpdatedOn = createdOn,
					UpdatedById = createdById,
					MeasurementConditionId = measurementConditionId,
					MeasurementPointId = measurementPointId,
					MeasurementBatchId = measurementBatchId,
					ServiceOrderItemId = serviceOrderItemId,
					MeasurementToolId = measurementToolId,
					MeasurementAdditionalToolId = measurementAdditionalToolId,
					Result = MeasurementResult.None
				};

				measurements.Add(measurement);
			}

			return measurements;
		}

		/// <summary>
		/// Overwrites the three technician stamp fields together and does not touch UpdatedOnUtc.
		/// </summary>
		public void UpdateTechnician(int updatedById, string updatedBy, DateTime updatedOn)
		{
			this.UpdatedBy = updatedBy;
			this.UpdatedOn = updatedOn;
			this.UpdatedById = updatedById;
		}

		/// <summary>
		/// Clears the values, statistics, uncertainty figures and min, max and error so the
		/// measurement can be taken again. It also sets Result to None, unlocks the uncertainty
		/// budget and detaches it. The Raw, Errors and DecimalPlaces companions keep their values,
		/// as do TOL, Hysteresis, AccuracyClass and the guard-band fields.
		/// </summary>
		public void ResetMeasurementData()
		{
			this.Values = null;
			this.Mean = null;
			this.SD = null;
			this.Range = null;
			this.Delta = null;
			this.CV = null;
			this.CMC = null;
			this.TAR = null;
			this.TUR = null;
			this.MU = null;
			this.CalculatedUncertainty = null;
			this.DisplayUncertainty = null;
			this.LabMU = null;
			this.MinValue = null;
			this.MaxValue = null;
			this.Error = null;
			this.Result = MeasurementResult.None;
			this.LockUncertaintyBudget = false;
			this.UncertaintyBudgetId = null;
		}

		/// <summary>
		/// Only clears the lock flag. Unlike ResetMeasurementData, it keeps UncertaintyBudgetId and
		/// all results.
		/// </summary>
		public void UnlockUncertaintyBudget()
		{
			this.LockUncertaintyBudget = false;
		}

		/// <summary>
		/// Assigns 0 rather than null, so MeasurementConditionId.HasValue is still true afterwards.
		/// </summary>
		public void ResetMeasurementConditionId()
		{
			this.MeasurementConditionId = 0;
		}
		#endregion

		
	}
}
