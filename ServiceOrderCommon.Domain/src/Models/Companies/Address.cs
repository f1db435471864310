namespace ServiceOrderCommon.Domain.Models.Companies
{
    /// <summary>
    /// Postal address of a company or of one side of a client-vendor link.
    /// </summary>
    public class Address : BaseServiceOrderCommonEntity<int>
    {
        public int? CountryId { get; set; }
        public int? StateProvinceId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Company { get; set; }
        public string City { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string ZipPostalCode { get; set; }
        public string PhoneNumber { get; set; }
        public string FaxNumber { get; set; }

        /// <summary>
        /// New unsaved address with the same values, so it can be stored as a record of its own.
        /// </summary>
        public Address CreateCopy() => new Address
        {
            CountryId = CountryId,
            StateProvinceId = StateProvinceId,
            FirstName = FirstName,
            LastName = LastName,
            Email = Email,
            Company = Company,
            City = City,
            Address1 = Address1,
            Address2 = Address2,
            ZipPostalCode = ZipPostalCode,
            PhoneNumber = PhoneNumber,
            FaxNumber = FaxNumber
        };
    }
}
