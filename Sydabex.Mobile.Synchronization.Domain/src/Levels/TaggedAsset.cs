using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
    /// <summary>
    /// A service tag name of the company; assets carry it as their vendor tag.
    /// </summary>
    public class TaggedAsset : BaseEntity
    {
        public int CompanyId { get; set; }

        public string Name { get; set; }
    }
}
