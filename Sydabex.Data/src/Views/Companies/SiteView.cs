/*
 * Query view holding a site's id and name.
 */
namespace Sydabex.Data.Views.Companies
{
    using Sydabex.Database.Interfaces;

    public class SiteView : IQueryView
    {
        public int SiteId { get; set; }

        public string SiteName { get; set; }
    }
}
