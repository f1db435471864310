/*
 * Describes a company site: name and code, optional shipping and billing address ids each with an
 * inherited flag, role flags, time zone id and offset, and a federal number.
 */
namespace Sydabex.Sync.Models.Responses.Sites
{
    public sealed class SiteResponse : BaseResponse
    {
        public string   SiteName { get; set; }
        
        public string   SiteCode { get; set; }
        
        public int      CompanyId { get; set; }

        public int?     ShippingAddressId { get; set; }

        public bool     ShippingInherited { get; set; }

        public int?     BillingAddressId { get; set; }

        public bool     BillingInherited { get; set; }

        public bool     IsScienceFacility { get; set; }

        public bool     IsServiceCenter { get; set; }

        public bool     IsInventoryStorage { get; set; }

        public bool     IsProduction { get; set; }
        
        public string   TimeZoneId { get; set; }
        
        /// <summary>
        /// Held as whole minutes next to TimeZoneId; nothing here derives one from the other, so
        /// the two can disagree.
        /// </summary>
        public int      TimeZoneOffsetMinutes { get; set; }
        
        public string   FederalNumber { get; set; }
    }
}
