/*
 * Describes one company employee: the linked customer's name and contact fields, company and
 * optional station, extra phones and emails, lock and delete flags, image link, alias, title and
 * two signature byte arrays.
 */
namespace Sydabex.Sync.Models.Responses.Companies
{
    public sealed class EmployeeResponse : BaseResponse
    {
        /// <summary>
        /// CustomerId and CompanyId are plain ints, so unset values read as zero.
        /// </summary>
        public int CustomerId { get; set; }
        public string CustomerFirstName { get; set; }
        public string CustomerLastName { get; set; }
        public string CustomerEmail { get; set; }
        public string CustomerPhone { get; set; }
        public int CompanyId { get; set; }

        /// <summary>
        /// Gets or sets the station.
        /// </summary>
        public int? StationId { get; set; }

        public string SubscriptionEmail { get; set; }
        public string SubscriptionPhone { get; set; }
        public string OfficePhone { get; set; }
        public bool IsLocked { get; set; }


        /// <summary>
        /// The employee image.
        /// </summary>
        public string ImageUrl { get; set; }
        public string Alias { get; set; }

        /// <summary>
        /// Title/cargo.
        /// </summary>
        public string Title { get; set; }
        public bool IsDeleted { get; set; }

        /// <summary>
        /// The signatures and DataVersion are raw byte arrays carried without interpretation.
        /// </summary>
        public byte[] ClientSignature { get; set; }
        public byte[] VendorSignature { get; set; }
        public byte[] DataVersion { get; set; }
    }
}
