/*
 * Groups the measurements and measurement sets taken for one service order item. It records the
 * batch type, the overall result, who started the batch and when, the first and last entry times,
 * and the standard used. Create starts a batch with result None. ResetMeasurementData clears the
 * result and ResetSpecifications clears the standard fields, separately, so a caller can restart
 * measuring while either keeping or dropping the chosen standard.
 */
using System;
using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Entities.Measurements
{
	using Sydabex.Entities.Orders;
	using Sydabex.Entities.Companies;

	public class MeasurementBatch : BaseEntity, IDataVersion, ILogDeleted, ILocallyAdded, IUpdatedOnUtc
	{

		#region Interface Implementations
		// IDataVersion Implementation
		public byte[] DataVersion { get; set; }
		
		// ILocallyAdded Implementation
		public bool IsLocallyAdded { get; set; }
		#endregion
		
		#region Constructors
		public MeasurementBatch()
		{
		}
		#endregion

		#region Properties

		/// <summary>
		/// StandardId and the title, subtitle and group strings are cleared together by
		/// ResetSpecifications.
		/// </summary>
		public int? StandardId { get; set; }

		public string StandardTitle { get; set; }

		public string StandardSubtitle { get; set; }

		public string StandardGroup { get; set; }

		public MeasurementBatchType BatchType { get; set; }

		public MeasurementBatchResult BatchResult { get; set; }

		public DateTime? CommencedOn { get; set; }

		public int? CommencedById { get; set; }

		public DateTime? FirstEntryOn { get; set; }

		public DateTime? LastEntryOn { get; set; }

		public int ServiceOrderItemId { get; set; }

		public DateTime UpdatedOnUtc { get; set; }

		public DateTime CreatedOnUtc { get; set; }

		#endregion

		#region Navigation Properties
		public virtual Employee CommencedBy { get; set; }

		public virtual ServiceOrderItem ServiceOrderItem { get; set; }

		public virtual ICollection<Measurement> Measurements { get; set; }

		public virtual ICollection<MeasurementSet> MeasurementSets { get; set; }
		#endregion
		
		#region ILogDeleted Implementation

		public string GetDeleteInfo()
		{
			return this.ComposeDeletionInfo("MeasurementBatch");
		}

		#endregion

		#region Immutables
		/// <summary>
		/// Leaves the Measurements and MeasurementSets collections null and every date and
		/// commencer field empty.
		/// </summary>
		public static MeasurementBatch Create(MeasurementBatchType batchType,
		                                      int serviceOrderItemId)
		{
			return new MeasurementBatch
			       {
				       BatchResult = MeasurementBatchResult.None,
				       BatchType = batchType,
				       ServiceOrderItemId = serviceOrderItemId
			       };
		}

		/// <summary>
		/// Touches only BatchResult. The batch's measurements are not reset here, since each one
		/// has its own ResetMeasurementData.
		/// </summary>
		public void ResetMeasurementData()
		{
			this.BatchResult = MeasurementBatchResult.None;
		}

		public void ResetSpecifications()
		{
			this.StandardGroup = null;
			this.StandardId = null;
			this.StandardSubtitle = null;
			this.StandardTitle = null;
		}
		#endregion
	}

}
