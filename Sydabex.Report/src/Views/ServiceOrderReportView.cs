/*
 * Holds one service order as a flat row of plain settable properties: stage dates, the ids of the
 * employees who acted at each stage, money totals, print flags, and client, vendor and contract
 * details, all implementing IQueryView. The only logic is the read-only AssigneeName, built from
 * the two assignee name parts, and GetEmployeIds. GetEmployeIds gathers CreatedById, every ById
 * value that is set, and OwnerId into one sequence without repeats, so names can be resolved for
 * all of them at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Utils;
using Sydabex.Database.Interfaces;

namespace Sydabex.Report.Views
{
	/// <summary>
	/// Flat row of a service order holding the dates, responsible employee ids, totals and client
	/// details the report template binds to.
	/// </summary>
	public sealed class ServiceOrderReportView : IQueryView
	{
		public Guid Guid
		{ get; set; }

		/// <summary>
		/// AssigneeFirstName and AssigneeLastName are the only inputs of the read-only AssigneeName
		/// below, so both need to be set before that property is read.
		/// </summary>
		public string AssigneeFirstName
		{ get; set; }

		public string AssigneeLastName
		{ get; set; }

		public string AssigneeName
		{
			// This is computed on every read from the two name parts and has no setter, so it
			// cannot be assigned directly.
			get { return StringUtils.ComposeFullName(AssigneeFirstName, AssigneeLastName); }
		}

		public string DomainName
		{ get; set; }

		public string ClientCompanyDomain
		{ get; set; }

		/// <summary>
		/// ProviderLogo, like ClientSignature and VendorSignature further down, is a raw byte array
		/// with no default, so it is null until assigned.
		/// </summary>
		public byte[] ProviderLogo
		{ get; set; }

		public int NumberOfInstruments
		{ get; set; }

		/// <summary>
		/// All stage dates are nullable, so a row may carry no value for any of them, and anything
		/// that formats them has to handle null.
		/// </summary>
		public DateTime? CreatedOn
		{ get; set; }

		public DateTime? ApprovedOn
		{ get; set; }

		public DateTime? SignOffOn
		{ get; set; }

		public DateTime? CompletedOn
		{ get; set; }

		public DateTime? QualityControlOn
		{ get; set; }

		public DateTime? SubmitedOn
		{ get; set; }

		public DateTime? ShippedOn
		{ get; set; }

		public DateTime? AcceptedOn
		{ get; set; }

		public DateTime? DeliveredOn
		{ get; set; }

		public DateTime? InvoicedOn
		{ get; set; }

		public DateTime? PaidOn
		{ get; set; }

		public DateTime? CancelledOn
		{ get; set; }

		/// <summary>
		/// SignOffById and the other nullable ById properties, along with OwnerId, are read by
		/// GetEmployeIds. A new role id added to this class is not returned there unless a matching
		/// HasValue check is added as well.
		/// </summary>
		public int? SignOffById
		{ get; set; }

		public int? VendorSignOffById
		{ get; set; }

		public int? ApprovedById
		{ get; set; }

		public int? AcceptedById
		{ get; set; }

		public int CreatedById
		{ get; set; }

		public int? CompletedById
		{ get; set; }

		public int? ShippedById
		{ get; set; }

		public int? DeliveredById
		{ get; set; }

		public int? InvoicedById
		{ get; set; }

		public int? PaidById
		{ get; set; }

		public decimal? TradeInCredit
		{ get; set; }

		public decimal? PrepaidCredit
		{ get; set; }

		public int? CancelledById
		{ get; set; }

		public int? QualityControlById
		{ get; set; }

		public string PONumber
		{ get; set; }

		public string SecondaryPo
		{ get; set; }

		public string ShippingAddress
		{ get; set; }

		public string SiteAccessNotes
		{ get; set; }

		public string TrackingNumber
		{ get; set; }

		public string ServiceNotes
		{ get; set; }

		public string PrivateNotes
		{ get; set; }

		public decimal? ServiceTotal
		{ get; set; }

		public decimal? RepairsTotal
		{ get; set; }

		public decimal? PartsTotal
		{ get; set; }

		public decimal? PartsTotalBeforeDiscount
		{ get; set; }

		/// <summary>
		/// Unlike the other totals, PartsDiscountTotal is not nullable, so an unassigned row reads
		/// 0 here rather than null.
		/// </summary>
		public decimal PartsDiscountTotal
		{ get; set; }

		public decimal? EffectiveTaxRate
		{ get; set; }

		public decimal? TaxAmount
		{ get; set; }

		public decimal? ServiceDiscount
		{ get; set; }

		public string ReturnAccount
		{ get; set; }

		public decimal? ShippingFee
		{ get; set; }

		public decimal? TravelCharge
		{ get; set; }

		public decimal? LateFee
		{ get; set; }

		public decimal? GrandTotal
		{ get; set; }

		public decimal? PaidAmount
		{ get; set; }

		public decimal? RemainingBalance
		{ get; set; }

		public bool PrintServiceComment
		{ get; set; }

		public bool PrintPartReparis
		{ get; set; }

		public bool PrintSeparateMeasurement
		{ get; set; }

		public string Instructions
		{ get; set; }

		public byte[] ClientSignature
		{ get; set; }

		public byte[] VendorSignature
		{ get; set; }

		public int ServiceOrderNumber
		{ get; set; }

		public string CustomOrderNumber
		{ get; set; }

		/// <summary>
		/// These enum properties are never null; when they are not assigned they hold the enum's
		/// zero value.
		/// </summary>
		public OrderShippingOption OrderShippingOption
		{ get; set; }

		public ShipmentStatus ShipmentStatus
		{ get; set; }

		public PaymentStatus PaymentStatus
		{ get; set; }

		public ServiceOrderPaymentOption PaymentOption
		{ get; set; }

		public ServiceOrderStatus OrderStatus
		{ get; set; }

		public int? ServiceContractId
		{ get; set; }

		public string ShippingServiceName
		{ get; set; }

		public string ReturnShippingServiceName
		{ get; set; }

		public int? OwnerId
		{ get; set; }

		public int? VendorSiteId
		{ get; set; }

		/// <summary>
		/// VendorCompanyId is not nullable, unlike VendorSiteId and ClientVendorId, so it reads 0
		/// rather than null when it is not set.
		/// </summary>
		public int VendorCompanyId
		{ get; set; }

		public int? ClientVendorId
		{ get; set; }

		public string VendorFederalNumber
		{ get; set; }

		public decimal? POBalance
		{ get; set; }

		public string VendorSite
		{ get; set; }

		public string VendorSiteCode
		{ get; set; }

		public string ClientAccountNumberText
		{ get; set; }

		public string OwnerDepartment
		{ get; set; }

		public int ServiceOrderId
		{ get; set; }

		public ProcessDateOption ProcessDateOption
		{ get; set; }

		public DateTime? DesiredDate
		{ get; set; }

		public DateTime? DeadlineDate
		{ get; set; }

		public DateTime? VendorSignOffOn
		{ get; set; }

		public DateTime? VendorSignedOn
		{ get; set; }

		public DateTime? ClientSignedOn
		{ get; set; }

		public string ClientStickerNotes
		{ get; set; }

		public string AssetStickerNotes
		{ get; set; }

		public string OrderStickerNotes
		{ get; set; }

		/// <summary>
		/// Kept only for existing bindings. The grace period comes from ServiceContractGracePeriod
		/// and VendorCompanyGracePeriod.
		/// </summary>
		[Obsolete("Don't use it anymore")]
		public int GracePeriod { get; set; }

		/// <summary>
		/// Kept only for existing bindings. The interest rate comes from
		/// ServiceContractInterestRate and VendorCompanyInterestRate.
		/// </summary>
		[Obsolete("Don't use it anymore")]
		public decimal InterestRate { get; set; }

		/// <summary>
		/// The ServiceContract values are nullable while VendorCompanyGracePeriod and
		/// VendorCompanyInterestRate are not. So the vendor company pair always holds a number,
		/// even when the contract values are null.
		/// </summary>
		public int? ServiceContractServiceTaxation
		{ get; set; }

		public int? ServiceContractGracePeriod
		{ get; set; }

		public int VendorCompanyGracePeriod
		{ get; set; }

		public decimal? ServiceContractInterestRate
		{ get; set; }

		public decimal VendorCompanyInterestRate
		{ get; set; }

		public DateTime? BusinessFromTime
		{ get; set; }

		public DateTime? BusinessToTime
		{ get; set; }

		public string ClientCompanyAlternativeNames
		{ get; set; }

		public string ClientClass
		{ get; set; }

		public ClientStatus ClientStatus
		{ get; set; }

		public string ClientInvoicing
		{ get; set; }

		public string ClientStanding
		{ get; set; }

		public string ClientCategory
		{ get; set; }

		public string MasterTemplateName
		{ get; set; }

		public string ClientSiteCode
		{ get; set; }

		public string OrderWorkflowName
		{ get; set; }

		public string RequestWorkflowName
		{ get; set; }

		/// <summary>
		/// Collects every employee id tied to the order so names can be looked up in one pass.
		/// CreatedById is always included because it is not nullable.
		/// </summary>
		public IEnumerable<int> GetEmployeIds()
		{
			// Ids that are null are skipped. One person can fill several roles, and the same id
			// may be added more than once.
			var result = new List<int>
			{
				CreatedById
			};

			// Each optional role id is checked in turn. The order of these checks only sets the
			// order in which ids enter the list ahead of Distinct.
			if (QualityControlById.HasValue)
				result.Add(QualityControlById.Value);

			if (SignOffById.HasValue)
				result.Add(SignOffById.Value);

			if (VendorSignOffById.HasValue)
				result.Add(VendorSignOffById.Value);

			if (CompletedById.HasValue)
				result.Add(CompletedById.Value);

			if (ShippedById.HasValue)
				result.Add(ShippedById.Value);

			if (AcceptedById.HasValue)
				result.Add(AcceptedById.Value);

			if (ApprovedById.HasValue)
				result.Add(ApprovedById.Value);

			if (InvoicedById.HasValue)
				result.Add(InvoicedById.Value);

			if (DeliveredById.HasValue)
				result.Add(DeliveredById.Value);

			if (PaidById.HasValue)
				result.Add(PaidById.Value);

			if (CancelledById.HasValue)
				result.Add(CancelledById.Value);

			// OwnerId is the only id added here whose property name lacks the ById suffix.
			// Example: CreatedById 5, ShippedById 5, PaidById 9, OwnerId 12 and all other ids null
			// build the list {5, 5, 9, 12}, which comes back as 5, 9 and 12.
			if (OwnerId.HasValue)
				result.Add(OwnerId.Value);

			// Distinct removes repeated ids, so {5, 5, 7} becomes {5, 7}. The result is a lazy
			// sequence over the list.
			return result.Distinct();
		}
	}
}
