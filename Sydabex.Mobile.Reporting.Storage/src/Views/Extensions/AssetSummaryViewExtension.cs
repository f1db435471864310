/*
 * Converts AssetSummaryView rows into AssetSummaryReport objects for labels. The sequence overload
 * calls the single-item overload for each element. The single-item overload copies every view
 * property across, resolving serial number, asset tag, asset user, technician and technician alias
 * by fallback rules.
 */
using Sydabex.Core.Shared.Reports.Models;
using System.Collections.Generic;
using System.Linq;

namespace Sydabex.Mobile.Reporting.Storage.Views.Extensions
{
    /// <summary>
    /// Holds only extension methods and keeps no state between calls.
    /// </summary>
    public static class AssetSummaryViewExtension
    {
        /// <summary>
        /// Uses deferred Select, so nothing is mapped until the result is enumerated, and each
        /// enumeration builds fresh report objects. A null sequence makes Select throw
        /// ArgumentNullException.
        /// </summary>
        public static IEnumerable<AssetSummaryReport> SelectLabelsReport(this IEnumerable<AssetSummaryView> views)
        {
            return views.Select(item => item.SelectLabelsReport());
        }

        /// <summary>
        /// A null item throws NullReferenceException on the first property read, because the method
        /// does not check for null.
        /// </summary>
        public static AssetSummaryReport SelectLabelsReport(this AssetSummaryView item)
        {
            // Change values win only when not null or whitespace. For example, SerialNumberChange
            // "  " with SerialNumber "A1" gives SerialNumber "A1", while the raw "  " still lands
            // in SerialNumberChange. ProviderTechnician falls back to CompletedByName the same
            // way, and a blank CompletedByAlias becomes "". All other properties are copied
            // unchanged, including the three change fields themselves.
            return new AssetSummaryReport
            {
                ServiceOrderItemId = item.ServiceOrderItemId,
                SerialNumber = string.IsNullOrWhiteSpace(item.SerialNumberChange) ? item.SerialNumber : item.SerialNumberChange,
                AssetTag = string.IsNullOrWhiteSpace(item.AssetTagChange) ? item.AssetTag : item.AssetTagChange,
                AssetUser = string.IsNullOrWhiteSpace(item.AssetUserChange) ? item.AssetUser : item.AssetUserChange,
                AssetDescription = item.AssetDescription,
                AssetName = item.AssetName,
                EquipmentId = item.EquipmentId,
                LegacyIdentifier = item.LegacyIdentifier,
                Station = item.Station,
                Room = item.Room,
                ServiceDate = item.ServiceDate,
                NextServiceDate = item.NextServiceDate,
                ProviderCompany = item.ProviderCompany,
                ProviderPhone = item.ProviderPhone,
                AssetId = item.AssetId,
                ServiceOrderNumber = item.ServiceOrderNumber,
                CustomOrderNumber = item.CustomOrderNumber,
                CertificateNumber = item.CertificateNumber,
                ServiceNotes = item.ServiceNotes,
                SerialNumberChange = item.SerialNumberChange,
                ProviderTechnician = string.IsNullOrWhiteSpace(item.ProviderTechnician) ? item.CompletedByName : item.ProviderTechnician,
                ProviderTechnicianAlias = string.IsNullOrWhiteSpace(item.CompletedByAlias) ? "" : item.CompletedByAlias,
                ServiceCharge = item.ServiceCharge,
                AssetTagChange = item.AssetTagChange,
                AssetUserChange = item.AssetUserChange,
                DueDate = item.DueDate,
                PartsCharge = item.PartsCharge,
                PartsChargeBeforeDiscount = item.PartsChargeBeforeDiscount,
                RepairsCharge = item.RepairsCharge,
                ScheduleName = item.ScheduleName,
                SegmentName = item.SegmentName,
                NextSegmentName = item.NextSegmentName,
                OwnerCompanyId = item.OwnerCompanyId,
                OwnerCompanyName = item.OwnerCompanyName,
                OrderItemNumber = item.OrderItemNumber,
                ResultStatus = item.ResultStatus,
                ServiceOrderId = item.ServiceOrderId,
                ServiceLevel = item.ServiceLevel,
                ServiceLevelCode = item.ServiceLevelCode,
                NextServiceLevel = item.NextServiceLevel,
                NextServiceLevelCode = item.NextServiceLevelCode,
                AsFoundResult = item.AsFoundResult,
                AsLeftResult = item.AsLeftResult,
                PartNumber = item.PartNumber,
                DisplayPartNumber = item.DisplayPartNumber,
                Class = item.Class,
                Condition = item.Condition,
                Criticality = item.Criticality,
                AssetPool = item.AssetPool
            };
        }
    }
}
