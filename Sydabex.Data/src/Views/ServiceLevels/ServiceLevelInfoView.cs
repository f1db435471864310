/*
 * Query row describing a service level, with its vendor company, service group, code, document
 * number and section, and the vendor specification flag.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.ServiceLevels
{
    public sealed class ServiceLevelInfoView : IQueryView
    {
        public int ServiceLevelId { get; set; }
        public int VendorCompanyId { get; set; }
        public int ServiceGroupId { get; set; }
        public bool AllowVendorSelectSpecifications { get; set; }
        public string ServiceLevelName { get; set; }
        public string ServiceGroupName { get; set; }
        public string ServiceLevelCode { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentSection { get; set; }
    }
}
