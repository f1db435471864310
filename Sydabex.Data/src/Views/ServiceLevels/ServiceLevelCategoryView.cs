/*
 * Query row that pairs a service level id with a category id, one row per link.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.ServiceLevels
{
    public class ServiceLevelCategoryView: IQueryView
    {
        public int ServiceLevelId { get; set; }
        public int CategoryId { get; set; }
    }
}
