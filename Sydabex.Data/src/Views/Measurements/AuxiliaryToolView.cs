/*
 * Describes a measurement tool by id, name, serial number, maker and asset tag, with next-service
 * and item-completion dates that are nullable and so may be absent.
 */
using System;

namespace Sydabex.Data.Views.Measurements
{
    public class AuxiliaryToolView
    {
        public int MeasurementToolId { get; set; }

        public string Name { get; set; }

        public string SerialNumber { get; set; }

        public string Manufacturer { get; set; }

        public string AssetTag { get; set; }

        public DateTime? NextServiceDate { get; set; }

        public DateTime? ItemCompletionDate { get; set; }

        public string EquipmentId { get; set; }
    }
}
