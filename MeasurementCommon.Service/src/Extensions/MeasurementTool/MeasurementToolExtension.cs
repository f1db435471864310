/*
 * Narrows tool range rows to measurement points that have exactly one range, and copies tool
 * details from view rows onto measurement tool entities in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Data.Views.ToolRange;

namespace MeasurementCommon.Service.Extensions.MeasurementTool;

public static class MeasurementToolExtension
{
    /// <summary>
    /// Example: rows for points 1, 1 and 2 yield only the row for point 2. The result is lazy and
    /// recounts the source for each row every time it is enumerated.
    /// </summary>
    public static IEnumerable<ToolRangeSelectorView> OnlySingleRanges(
        this IEnumerable<ToolRangeSelectorView> toolRanges)
    {
        return toolRanges.Where(
            item => toolRanges.Count(tr => tr.MeasurementPointId == item.MeasurementPointId) == 1);
    }

    public static void UpdateMeasurementTools(this IList<Domain.Models.Measurements.MeasurementTool> measurementTools,
        IReadOnlyCollection<MeasurementToolView> measurementToolViews,
        IReadOnlyCollection<MeasurementToolExtendView> measurementToolExtendViews,
        int? measurementToolId = null)
    {
        foreach (var measurementTool in measurementTools)
        {
            // Takes the first view whose ToolId matches. A tool with no matching view is skipped
            // and keeps all its fields, including MainMeasurementToolId.
            var mToolView = measurementToolViews.FirstOrDefault(
                item => item.ToolId == measurementTool.ToolId);
            if (mToolView == null) continue;

            var measurementToolView = measurementToolExtendViews.FirstOrDefault(
                item => item.ToolId == mToolView.ToolId);

            // This is set on every matched tool, so a call without measurementToolId resets any
            // existing main tool link to null.
            measurementTool.MainMeasurementToolId = measurementToolId;
            measurementTool.Manufacturer = mToolView.Manufacturer;
            measurementTool.SerialNumber = mToolView.SerialNumber;
            measurementTool.EquipmentId = mToolView.EquipmentId;
            measurementTool.NextServiceDate = mToolView.NextServiceDate;
            measurementTool.CalibratedBy = mToolView.CalibratedBy;
            measurementTool.LastServiceDate = mToolView.LastServiceDate;
            measurementTool.ToolName = mToolView.ToolName;
            measurementTool.ToolDescription = mToolView.ToolDescription;
            measurementTool.ToolTypeName = mToolView.ToolTypeName;
            measurementTool.ManufacturerPartNumber = mToolView.ManufacturerPartNumber;
            measurementTool.CertificateNumber = mToolView.CertificateNumber;
            measurementTool.AssetUser = mToolView.AssetUser;
            measurementTool.AssetTag = mToolView.AssetTag;
            // The extended view is optional; when none matches, these four location fields are
            // overwritten with null rather than kept.
            measurementTool.ToolStation = measurementToolView?.ToolStation;
            measurementTool.ToolLocation = measurementToolView?.ToolLocation;
            measurementTool.ToolRoom = measurementToolView?.ToolRoom;
            measurementTool.ToolSite = measurementToolView?.ToolSite;
        }
    }
}
