/*
 * Query row for a service group, with its owning company's id and name and two flags for whether
 * vendors or clients may select specifications.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.ServiceGroups
{
    public sealed class ServiceGroupView : IQueryView
    {
        public int ServiceGroupId { get; set; }
        public string ServiceGroupName { get; set; }
        public int CompanyId { get; set; }
        public string CompanyName { get; set; }
        public bool AllowVendorSelectSpecifications { get; set; }
        public bool AllowClientSelectSpecifications { get; set; }
    }
}
