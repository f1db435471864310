/*
 * Query row for picking client assets. It describes an asset and its site, and it nests child
 * assets of the same type in ChildrenAssets, so results form a tree. IsAlreadyAdded marks assets
 * that are already chosen.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;
using System.Collections.ObjectModel;

namespace Sydabex.Data.Views.Assets
{
    public sealed class ClientAssetView : IQueryView
    {
        public int AssetId { get; set; }
        public int SiteId { get; set; }
        public string SiteName { get; set; }
        public string AssetTag { get; set; }
        public string AssetDescription { get; set; }
        public string AssetName { get; set; }
        public string SerialNumber { get; set; }
        public string EquipmentId { get; set; }
        public AssetRecordType RecordType { get; set; }

        public ObservableCollection<ClientAssetView> ChildrenAssets { get; set; }
        public bool IsAlreadyAdded { get; set; }
    }
}
