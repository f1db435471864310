/*
 * Describes one order item as listed for fulfilment. It combines asset and product identity,
 * location, service group and level names, comments, fulfilment details, and as-found/as-left
 * results.
 */
using System;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Orders.Items
{
    public sealed class FulfilmentOrderItemView : IQueryView
    {
        public int ServiceOrderItemId { get; set; }

        public int AssetId { get; set; }

        public int ProductId { get; set; }

        public string AssetName { get; set; }

        public string AssetDescription { get; set; }

        public string AssetTag { get; set; }

        public string AssetUser { get; set; }

        public string SerialNumber { get; set; }

        public string LegacyId { get; set; }

        public string EquipmentId { get; set; }

        /// <summary>
        /// Kept beside SerialNumber, AssetUser and AssetTag so that both the stored value and the
        /// changed value are available.
        /// </summary>
        public string ChangedSerialNumber { get; set; }

        public string ChangedAssetUser { get; set; }

        public string ChangedAssetTag { get; set; }

        public int? OrderItemNumber { get; set; }

        public string ServiceComment { get; set; }

        public string PrivateComment { get; set; }

        public string Room { get; set; }

        public string Location { get; set; }

        public string SiteName { get; set; }

        public string ServiceGroupName { get; set; }

        public string ServiceLevelName { get; set; }

        public int? ParentOrderId { get; set; }

        public WorkStatus WorkStatus { get; set; }

        public string CustomWorkStatus { get; set; }

        public int? FulfilledById { get; set; }

        public string FulfilledBy { get; set; }

        public DateTime? FulfilledOn { get; set; }

        /// <summary>
        /// The item results are nullable ServiceResultStatus values, while the asset service record
        /// results below are non-nullable AssetServiceResultStatus values, so only the item results
        /// can be absent.
        /// </summary>
        public ServiceResultStatus? AsFoundResult { get; set; }

        public ServiceResultStatus? AsLeftResult { get; set; }

        public AssetServiceResultStatus AsrAsFoundResult { get; set; }

        public AssetServiceResultStatus AsrAsLeftResult { get; set; }

        /// <summary>
        /// Display and manufacturer part numbers, and display and base product names, are held side
        /// by side along with the parent product name.
        /// </summary>
        public string DisplayPartNumber { get; set; }

        public string ManufacturerPartNumber { get; set; }

        public string DisplayProductName { get; set; }

        public string ProductName { get; set; }

        public string ParentProductName { get; set; }

        public int? ServiceAgreementId { get; set; }
    }
}
