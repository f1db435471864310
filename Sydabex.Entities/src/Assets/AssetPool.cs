/*
 * Names a pool of assets owned by one company, with optional check-in and check-out SOP ids, each
 * paired with a Sop navigation property; Assets lists the members that point here through
 * Asset.AssetPoolId.
 */
using Sydabex.Core.Entity;
using Sydabex.Entities.Companies;
using System.Collections.Generic;

namespace Sydabex.Entities.Assets
{
    public class AssetPool : BaseEntity
    {
        #region Properties

        public string Name { get; set; }

        public int CompanyId { get; set; }

        /// <summary>
        /// Nullable, so a pool without a check-in procedure leaves this null.
        /// </summary>
        public int? CheckinSopId { get; set; }

        public int? CheckoutSopId { get; set; }

        #endregion

        #region Navigation Properties

        public virtual Sop CheckinSop { get; set; }

        public virtual Sop CheckoutSop { get; set; }

        public virtual Company Company { get; set; }

        public virtual ICollection<Asset> Assets { get; set; }

        #endregion

    }
}
