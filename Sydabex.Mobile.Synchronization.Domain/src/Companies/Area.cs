/*
 * A named area tied to one classification by ClassificationId.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Companies
{
    public class Area : BaseEntity
    {
        public string AreaName { get; set; }

        public int ClassificationId { get; set; }
    }
}
