/*
 * Holds one postal and contact address as plain settable strings, with optional country and state
 * ids and a raw byte array version; nothing is checked.
 */
namespace Sydabex.Sync.Models.Responses.Commons
{
    public sealed class AddressResponse : BaseResponse
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string Company { get; set; }

        /// <summary>
        /// Nullable, so an unset country reads as null rather than the zero a plain int would give.
        /// </summary>
        public int? CountryId { get; set; }

        public int? StateProvinceId { get; set; }

        public string City { get; set; }


        public string Address1 { get; set; }


        public string Address2 { get; set; }

        public string ZipPostalCode { get; set; }

        public string PhoneNumber { get; set; }
        public string FaxNumber { get; set; }
        public byte[] DataVersion { get; set; }
    }
}
