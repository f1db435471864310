/*
 * Customer holds only a first and last name on top of the shared base entity. Employee in the
 * Companies namespace refers to it by CustomerId.
 */
namespace MeasurementCommon.Domain.Models.Customers
{
    using Sydabex.Core.Entities;
    using MeasurementCommon.Domain.Models.Companies;

    public class Customer : BaseMeasurementCommonEntity<int>
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
