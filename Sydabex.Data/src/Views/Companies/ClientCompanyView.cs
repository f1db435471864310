/*
 * Query view pairing a client-vendor relationship id with the client company's id and names, and a
 * person's first name, last name and phone.
 */
namespace Sydabex.Data.Views.Companies
{
    using Sydabex.Database.Interfaces;

    public class ClientCompanyView : IQueryView
    {
        public int ClientVendorId { get; set; }

        public int ClientCompanyId { get; set; }

        public string CompanyName { get; set; }

        public string AlternativeName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Phone { get; set; }
    }
}
