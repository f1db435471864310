/*
 * Holds an asset count, the serials of assets already added, and an optional changed client site
 * id.
 */
using System.Collections.Generic;

namespace ServiceOrderCommon.Service.Models
{
    public class AssetAddResultModel
    {
        public int AssetCount { get; set; }
        public List<string> AlreadyAddedAssetSerials { get; set; }

        public int? ChangedClientSiteId { get; set; }
    }
}
