/*
 * Gives header details for an order item during fulfilment: order and item ids with GUID and
 * custom number, asset identifiers, client site and company names, fulfiller, work and order
 * status, vendor ids and service notes.
 */
using System;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Orders.Items
{
    public sealed class FulfilmentOrderItemInfoView : IQueryView
    {
        public Guid Guid { get; set; }

        public int ServiceOrderId { get; set; }

        public int ServiceOrderItemId { get; set; }

        public string CustomOrderNumber { get; set; }

        public int AssetId { get; set; }

        public string LegacyId { get; set; }

        public string EquipmentId { get; set; }

        public string AssetTag { get; set; }

        public string AssetUser { get; set; }

        public string SerialNumber { get; set; }

        /// <summary>
        /// The Changed fields sit beside SerialNumber, AssetUser and AssetTag, so the caller
        /// receives both the stored value and the changed one.
        /// </summary>
        public string ChangedSerialNumber { get; set; }

        public string ChangedAssetUser { get; set; }

        public string ChangedAssetTag { get; set; }

        public bool Internal { get; set; }

        public string ClientSiteName { get; set; }

        public string ClientCompanyName { get; set; }

        public int? FulfilledById { get; set; }

        public string FulfilledBy { get; set; }

        public WorkStatus WorkStatus { get; set; }

        public string CustomWorkStatus { get; set; }

        public ServiceOrderStatus OrderStatus { get; set; }

        public string VendorTag { get; set; }

        public int? VendorCompanyId { get; set; }

        public int? AssetVendorId { get; set; }

        public string ServiceNotes { get; set; }
    }
}
