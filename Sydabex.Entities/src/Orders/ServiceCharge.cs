/*
 * Describes a named charge owned by a company, measured in a named unit with an estimated unit
 * count, whose prices per service pricing are held as ServiceChargePrice rows.
 */
using Sydabex.Core.Entity;
using System.Collections.Generic;

namespace Sydabex.Entities.Orders
{
    public class ServiceCharge : BaseEntity
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string UnitName { get; set; }
        public decimal EstimatedUnits { get; set; }

        public int CompanyId { get; set; }


        public virtual ICollection<ServiceChargePrice> ServiceChargePrices { get; set; }

        public virtual Sydabex.Entities.Companies.Company Company { get; set; }
    }
}
