/*
 * A named classification owned by one company through CompanyId.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Companies
{
    public class Classification : BaseEntity
    {
        public string ClassificationName { get; set; }

        public int CompanyId { get; set; }
    }
}
