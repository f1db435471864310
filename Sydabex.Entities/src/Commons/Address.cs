/*
 * Stores a postal contact address with name, email, company, phone and fax text, plus optional
 * country and state ids paired with their navigation properties, a byte-array data version and a
 * locally-added flag. Company uses this type for both its shipping and its billing address.
 */
using Sydabex.Core.Entity;
using Sydabex.Database.Interfaces;

namespace Sydabex.Entities.Commons
{
    public class Address : BaseEntity, IDataVersion, ILocallyAdded
    {
        #region Properties

        /// <summary>
        /// Both ids are nullable, so an address may lack a country or a state; State carries its
        /// own CountryId, held apart from this one.
        /// </summary>
        public int? CountryId { get; set; }
        public int? StateProvinceId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Free text, not a link to the Company entity.
        /// </summary>
        public string Company { get; set; }
        public string City { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string ZipPostalCode { get; set; }
        public string PhoneNumber { get; set; }
        public string FaxNumber { get; set; }

        /// <summary>
        /// Gets or sets the data version (should be marked with [Timestamp] attribute for concurrency check).
        /// </summary>
        public byte[] DataVersion { get; set; }

        #endregion

        #region Navigation Properties

        public virtual Country Country { get; set; }
        public virtual State State { get; set; }

        #endregion
        public bool IsLocallyAdded { get; set; }
    }
}
