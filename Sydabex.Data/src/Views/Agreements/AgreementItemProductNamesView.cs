/*
 * Holds the product names gathered for an agreement item and writes them onto an asset as its
 * maker text.
 */
using Sydabex.Core.Lib.Extensions;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Assets;

namespace Sydabex.Data.Views.Agreements
{
    public class AgreementItemProductNamesView : IQueryView
    {
        public string AssetProductNames { get; set; }
        public string ScheduleProductNames { get; set; }

        /// <summary>
        /// Replaces asset.AssetMaker outright. Schedule names go first, then asset names, and each
        /// "|" becomes a line break. For example, schedule "A|B" and asset "C" give "A", "B" and
        /// "C" on separate lines.
        /// </summary>
        public void UpdateAsset(Asset asset)
        {
            var assetMaker = AssetProductNames;

            // When the schedule names are blank, only the asset names are used. When only the
            // asset names are null, the join leaves a trailing "|", which becomes a trailing line
            // break.
            if (ScheduleProductNames.IsNotNullOrWhiteSpace())
                assetMaker = string.Join("|", ScheduleProductNames, AssetProductNames);

            // replace with new line
            asset.AssetMaker = assetMaker?.Replace("|", System.Environment.NewLine);
        }
    }
}
