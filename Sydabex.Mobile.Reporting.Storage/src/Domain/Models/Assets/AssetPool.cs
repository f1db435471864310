using Sydabex.Core.Entity;
using System.Collections.Generic;

namespace Sydabex.Mobile.Reporting.Domain.Models.Assets
{
    /// <summary>
    /// A named pool of assets.
    /// </summary>
    public class AssetPool : BaseEntity
    {
        public string Name { get; set; }

        public virtual ICollection<Asset> Assets { get; set; }
    }
}
