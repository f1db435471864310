/*
 * Stores an integer order number against a company, through CompanyId and its Company navigation.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Orders
{
    public class OfflineOrderNumber : BaseEntity
    {
        public int CompanyId { get; set; }
        public int OrderNumber { get; set; }
        public virtual Sydabex.Entities.Companies.Company Company { get; set; }
    }
}
