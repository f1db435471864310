/*
 * Query view gathering a company's names, billing and shipping addresses, country, state,
 * employees and logo bytes into one object built from entity types.
 */
namespace Sydabex.Data.Views.Companies
{
    using System.Collections.Generic;
    using Sydabex.Database.Interfaces;
    using Sydabex.Entities.Commons;
    using Sydabex.Entities.Companies;

    public class CompanyInfoView :
        IQueryView
    {
        public string CompanyName { get; set; }

        public string AlternativeName { get; set; }

        public Address BillingAddress { get; set; }

        public Address ShippingAddress { get; set; }

        public Country Country { get; set; }

        public State State { get; set; }

        /// <summary>
        /// No initializer, so Employees is null until a list is assigned; check it before
        /// iterating.
        /// </summary>
        public List<Employee> Employees { get; set; }

        public byte[] Logo { get; set; }
    }
}
