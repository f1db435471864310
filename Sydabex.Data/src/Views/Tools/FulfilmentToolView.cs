/*
 * Query row for a tool offered for fulfilment, with its asset id and tag, user, equipment and
 * serial numbers, type, manufacturer, nullable service dates, name, description and site.
 */
using System;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Tools
{
    public sealed class FulfilmentToolView : IQueryView
    {
        public int ToolId { get; set; }
        public int AssetId { get; set; }
        public string AssetTag { get; set; }
        public string AssetUser { get; set; }
        public string EquipmentId { get; set; }
        public string SerialNumber { get; set; }
        public string ToolTypeName { get; set; }
        public string ManufacturerName { get; set; }
        public DateTime? LastServiceDate { get; set; }
        public DateTime? NextServiceDate { get; set; }
        public string ToolName { get; set; }
        public string ToolDescription { get; set; }
        public string ToolSite { get; set; }
        public int ToolTypeId { get; set; }
    }
}
