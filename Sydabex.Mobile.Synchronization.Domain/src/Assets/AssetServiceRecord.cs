/*
 * Captures one service event on an asset. It holds order numbers and overall, as-found and as-left
 * result statuses. It also holds service, due and next-service dates, provider details, current
 * and next service levels, charges and schedule segment data. Serial number, tag, user, asset name
 * and description are stored on the record itself rather than read through the Asset navigation.
 * It links to service order items and tool service records, and carries DataVersion, UpdatedOnUtc
 * and IsLocallyAdded for the interfaces it declares.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Entity;
using Sydabex.Database.Interfaces;
using System;
using System.Collections.Generic;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Assets
{
	public class AssetServiceRecord : BaseEntity, IDataVersion, ILocallyAdded, IUpdatedOnUtc
	{
		/// <summary>
		/// ServiceOrderNumber and OrderItemNumber are nullable ints while CustomOrderNumber is free
		/// text, so a record may carry either form of order reference or neither.
		/// </summary>
		public int? ServiceOrderNumber { get; set; }

		public string CustomOrderNumber { get; set; }

		public int? OrderItemNumber { get; set; }

		public string CertificateNumber { get; set; }

		public AssetServiceResultStatus ResultStatus { get; set; }

		public AssetServiceResultStatus AsFoundResult { get; set; }

		public AssetServiceResultStatus AsLeftResult { get; set; }

		/// <summary>
		/// The date this service was performed/registered/scheduled
		/// </summary>
		public DateTime? ServiceDate { get; set; }

		public string SerialNumber { get; set; }

		public string AssetTag { get; set; }

		public string AssetUser { get; set; }

		public string AssetTagChange { get; set; }

		public string AssetUserChange { get; set; }

		public string ServiceNotes { get; set; }

		public string SerialNumberChange { get; set; }

		/// <summary>
		/// The date this service is due for
		/// </summary>
		public DateTime? DueDate { get; set; }

		public DateTime? NextServiceDate { get; set; }
		public string ProviderTechnician { get; set; }

		public string ProviderPhone { get; set; }

		public string ProviderCompany { get; set; }

		public string ServiceLevel { get; set; }

		public string ServiceLevelCode { get; set; }

		public string NextServiceLevel { get; set; }

		public string NextServiceLevelCode { get; set; }

		/// <summary>
		/// Asset name from the service date
		/// </summary>
		public string AssetName { get; set; }

		/// <summary>
		/// Asset description from the service date
		/// </summary>
		public string AssetDescription { get; set; }
		/// <summary>
		/// Every charge field is nullable, so an unset charge is null rather than zero; PartsCharge
		/// and PartsChargeBeforeDiscount are stored independently and nothing here derives one from
		/// the other.
		/// </summary>
		public decimal? PartsCharge { get; set; }

		/// <summary>
		/// The amount of money to be charge for this service before the discount is applied
		/// </summary>
		public decimal? PartsChargeBeforeDiscount { get; set; }

		public decimal? ServiceCharge { get; set; }

		public decimal? RepairsCharge { get; set; }

		public string SegmentName { get; set; }

		public string ScheduleName { get; set; }

		public bool ForwardNextService { get; set; }

		public int? ServiceScheduleSegmentId { get; set; }

		public int? ForwardSegmentId { get; set; }


		public int AssetId { get; set; }

		public byte[] DataVersion { get; set; }
		public DateTime UpdatedOnUtc { get; set; }

		public virtual ICollection<ServiceOrderItem> ServiceOrderItems { get; set; }

		public virtual ICollection<ToolServiceRecord> ToolServiceRecords { get; set; }

		public virtual Asset Asset { get; set; }

		public bool IsLocallyAdded { get; set; }
	}
}
