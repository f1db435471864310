/*
 * Describes the relationship between a vendor company and a client company. It holds the account
 * number as int and text, status, invitation date, custom names, invoicing, standing and category
 * text. It also holds sticker notes and colours for assets, orders and account, and a currency id.
 * Four optional address ids each pair with an Address navigation, and the optional ClientClassId
 * pairs with a ClientClass navigation.
 */
using Sydabex.Core.Entity;
using Sydabex.Database.Interfaces;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Companies
{
	public class ClientVendor : BaseEntity, IDataVersion
	{
		public int VendorCompanyId { get; set; }
		public int ClientCompanyId { get; set; }
		public int? ClientClassId { get; set; }
		public int? VendorShippingAddressId { get; set; }
		public int? VendorBillingAddressId { get; set; }
		public int? ClientShippingAddressId { get; set; }
		public int? ClientBillingAddressId { get; set; }
		/// <summary>
		/// ClientAccountNumber is a required int while ClientAccountNumberText is free text;
		/// nothing here keeps the two consistent.
		/// </summary>
		public int ClientAccountNumber { get; set; }
		public string ClientAccountNumberText { get; set; }
		public ClientStatus ClientStatus { get; set; }
		public DateTime? VendorLastInvitationDateUtc { get; set; }
		public string CustomVendorName { get; set; }
		public string CustomClientName { get; set; }
		public string ClientInvoicing { get; set; }
		public string ClientStanding { get; set; }
		public string ClientCategory { get; set; }
		public string AssetsStickerNote { get; set; }
		public string AssetsStickerColor { get; set; }
		public string OrdersStickerNote { get; set; }
		public string OrdersStickerColor { get; set; }
		public string AccountStickerNote { get; set; }
		public string AccountStickerColor { get; set; }
		public int CurrencyId { get; set; }

		public virtual Address VendorShippingAddress { get; set; }
		public virtual Address VendorBillingAddress { get; set; }
		public virtual Address ClientShippingAddress { get; set; }
		public virtual Address ClientBillingAddress { get; set; }
		public virtual ClientClass ClientClass { get; set; }
		public byte[] DataVersion { get; set; }

	}
}
