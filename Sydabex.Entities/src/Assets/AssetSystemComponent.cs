/*
 * Join entity pairing two assets, a system and a component, through two navigation properties to
 * the same Asset type, with a flag for servicing them together. Create sets only the two ids and
 * the flag, leaving timestamps, DataVersion and IsLocallyAdded at their defaults.
 */
using System;
using Sydabex.Core.Entities;
using Sydabex.Core.Entity;
using Sydabex.Database.Interfaces;

namespace Sydabex.Entities.Assets
{
    public class AssetSystemComponent : BaseEntity, ICreatedOnUtc, IUpdatedOnUtc, IDataVersion, ILocallyAdded
    {
        public int AssetSystemId { get; set; }
        public int AssetComponentId { get; set; }
        public bool IsServiceTogether { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        public virtual Asset AssetSystem { get; set; }
        public virtual Asset AssetComponent { get; set; }

        /// <summary>
        /// isServiceTogether defaults to false, e.g. Create(5, 9) gives a pair that is not serviced
        /// together.
        /// </summary>
        public static AssetSystemComponent Create(int assetSystemId, int assetComponentId, bool isServiceTogether = false)
        {
            return new AssetSystemComponent
            {
                AssetSystemId = assetSystemId,
                AssetComponentId = assetComponentId,
                IsServiceTogether = isServiceTogether
            };
        }

        public void UpdateIsServiceTogether(bool isServiceTogether)
        {
            IsServiceTogether = isServiceTogether;
        }

        public byte[] DataVersion { get; set; }
        public bool IsLocallyAdded { get; set; }
    }
}
