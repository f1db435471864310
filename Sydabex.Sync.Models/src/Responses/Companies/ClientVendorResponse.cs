/*
 * Describes one client–vendor relationship: the two company ids, optional shipping and billing
 * address ids on each side, account number, status, custom names, classification text, currency,
 * and sticker notes with colors for assets, orders and account.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Sync.Models.Responses.Companies
{
    public sealed class ClientVendorResponse : BaseResponse
    {
        /// <summary>
        /// Id de la compañia proveedora.
        /// </summary>
        public int VendorCompanyId { get; set; }

        /// <summary>
        /// Id de la compañia Cliente.
        /// </summary>
        public int ClientCompanyId { get; set; }



        /// <summary>
        /// These ids are nullable, so an unset link reads as null rather than zero.
        /// </summary>
        public int? AccountRepresentativeSiteId { get; set; }
        public int? VendorShippingAddressId { get; set; }

        public int? VendorBillingAddressId { get; set; }

        public int? ClientShippingAddressId { get; set; }

        public int? ClientBillingAddressId { get; set; }

        /// <summary>
        /// Both a numeric and a text account number are carried, and nothing keeps them in step.
        /// </summary>
        public int ClientAccountNumber { get; set; }

        public string ClientAccountNumberText { get; set; }
        public ClientStatus ClientStatus { get; set; }
        public string CustomVendorName { get; set; }
        public string CustomClientName { get; set; }

        public string ClientInvoicing { get; set; }

        public string ClientStanding { get; set; }

        public string ClientCategory { get; set; }

        public int CurrencyId { get; set; }

        public int? ClientClassId { get; set; }
        public DateTime? VendorLastInvitationDateUtc { get; set; }
        public string AssetsStickerNote { get; set; }
        public string AssetsStickerColor { get; set; }
        public string OrdersStickerNote { get; set; }
        public string OrdersStickerColor { get; set; }
        public string AccountStickerNote { get; set; }
        public string AccountStickerColor { get; set; }
        /// <summary>
        /// An opaque byte array that is passed through without being read here.
        /// </summary>
        public byte[] DataVersion { get; set; }
    }
}
