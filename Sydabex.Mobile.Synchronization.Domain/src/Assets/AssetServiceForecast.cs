/*
 * Records a projected service for one asset under one schedule segment, with an optional
 * AssetServiceRecordId that is null when no record is linked.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Entity;
using System;
using Sydabex.Mobile.Synchronization.Domain.Models.Schedules;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Assets
{
	public class AssetServiceForecast : BaseEntity, ICreatedOnUtc
	{
		public int AssetId { get; set; }

		public int ServiceScheduleSegmentId { get; set; }

		public int? AssetServiceRecordId { get; set; }

		/// <summary>
		/// These three dates are non-nullable DateTime values, so an unset one holds
		/// DateTime.MinValue rather than null.
		/// </summary>
		public DateTime NextServiceDate { get; set; }

		public DateTime DueTriggerDate { get; set; }

		public DateTime PastDueTriggerDate { get; set; }

		public DateTime CreatedOnUtc { get; set; }

		public virtual ServiceScheduleSegment ServiceScheduleSegment { get; set; }
		public virtual Asset Asset { get; set; }
		public virtual AssetServiceRecord AssetServiceRecord { get; set; }
	}
}
