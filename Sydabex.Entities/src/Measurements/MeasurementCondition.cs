/*
 * Describes the environmental conditions under which a service order item's measurements were
 * taken, either as a set of condition factors or as a sandbox condition with none. Create turns an
 * environment mask into one factor per required environment factor, and returns null when the mask
 * requires none. CreateForSandBox always returns a condition flagged as sandbox, with no factors
 * attached.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Utils;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Orders;

namespace Sydabex.Entities.Measurements
{
	
	public class MeasurementCondition : BaseEntity, IDataVersion, ILocallyAdded, IUpdatedOnUtc
	{

		#region Constructors
		public MeasurementCondition()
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

		public int ServiceOrderItemId { get; set; }

		public bool IsSandbox { get; set; }

		public DateTime? LastModifiedOnUtc { get; set; }

		public DateTime UpdatedOnUtc { get; set; }

		public DateTime CreatedOnUtc { get; set; }

		#endregion

		#region Navigation Properties

		public virtual ServiceOrderItem ServiceOrderItem { get; set; }

		public virtual ICollection<Measurement> Measurements { get; set; }

		public virtual ICollection<MeasurementConditionFactor> MeasurementConditionFactors { get; set; }

		#endregion

		#region Immutables
		public static MeasurementCondition Create(int serviceOrderItemId, EnvironmentMask environmentMask)
		{
			var requiredFactors = EnvironmentFactorUtil.ToEnvironmentFactors(environmentMask);
			// Callers must handle a null result, because when no factors are required no condition
			// is created at all.
			if (!requiredFactors.Any())
			{
				return null;
			}

			var measurementCondition = new MeasurementCondition
			{
				ServiceOrderItemId = serviceOrderItemId,
				IsSandbox = false,
				LastModifiedOnUtc = null
			};

			// Each factor is built with a reference to the new condition object itself rather than
			// an id, which links the two in memory.
			measurementCondition.MeasurementConditionFactors = (from requiredFactor in requiredFactors
			                                                    select MeasurementConditionFactor.Create(
				requiredFactor, 
				measurementCondition)).ToList();

			return measurementCondition;
		}

		/// <summary>
		/// Only clears LastModifiedOnUtc. The factors and their values stay attached.
		/// </summary>
		public void ResetMeasurementData()
		{
			this.LastModifiedOnUtc = null;
		}

		public static MeasurementCondition CreateForSandBox(int serviceOrderItemId)
		{
			return new MeasurementCondition
			{
				ServiceOrderItemId = serviceOrderItemId,
				IsSandbox = true,
				LastModifiedOnUtc = null
			};
		}
		#endregion

		
	}

}
