/*
 * Links a vendor site to optional environment and environment factor ids, and implements
 * IQueryView.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Measurements
{
    public class EnvironmentView : IQueryView
    {
        public int? EnvironmentId { get; set; }

        public int VendorSiteId { get; set; }

        public int? EnvironmentFactorId { get; set; }
    }
}
