/*
 * Turns a query over stored measurement tools into MeasurementToolView rows. The Select stays part
 * of the query expression, so a LINQ provider can translate it and fetch only these columns
 * instead of whole entities.
 */
using System.Linq;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Models.Measurements;

namespace Measurement.Storage.Extensions
{
    internal static class MeasurementToolViewExtension
    {
        public static IQueryable<MeasurementToolView> SelectMeasurementToolView(this IQueryable<MeasurementTool> query)
        {
            // The entity's own Id becomes MeasurementToolId, while ToolId is copied across
            // unchanged; every other property keeps its name.
            return query.Select(item => new MeasurementToolView
            {
                ToolId = item.ToolId,
                MeasurementToolId = item.Id, 
                Manufacturer = item.Manufacturer,
                ManufacturerPartNumber = item.ManufacturerPartNumber,
                SerialNumber = item.SerialNumber,
                ToolSite = item.ToolSite,
                ToolTypeName = item.ToolTypeName,
                NextServiceDate = item.NextServiceDate,
                ToolName = item.ToolName,
                ToolDescription = item.ToolDescription,
                CalibratedBy = item.CalibratedBy,
                LastServiceDate = item.LastServiceDate,
                CertificateNumber = item.CertificateNumber,
                AssetUser = item.AssetUser,
                AssetTag = item.AssetTag,
                EquipmentId = item.EquipmentId,
                MeasurementToolType = item.MeasurementToolType
            });
        }
    }
}
