/*
 * Filters measurement tools by specification and unassigns tools from an order item's measurement
 * points, promoting a linked tool into each freed slot. Data is loaded only through delegates the
 * caller supplies, and tools and points are changed in place; nothing here saves them. For each
 * point the additional tool slot is handled before the primary slot, and both draw on one list of
 * linked tools that every point shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Storage.Specifications.MeasurementTools;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Core.Shared.Extensions;

namespace MeasurementCommon.Service.Extensions.AuxiliaryTool;

public static class AuxiliaryToolsExtension
{
    /// <summary>
    /// Because it uses All, an empty list gives true; a single tool from another order item makes
    /// it false.
    /// </summary>
    public static bool AllContainsOrderItemId(this List<Domain.Models.Measurements.MeasurementTool> measurementTools,
        int serviceOrderItemId)
    {
        return measurementTools.All(item => item.ServiceOrderItemId == serviceOrderItemId);
    }

    public static int[] GetMeasurementToolIds(this IReadOnlyCollection<Domain.Models.Measurements.MeasurementTool> measurementTools,
        Specification<Domain.Models.Measurements.MeasurementTool> specification)
    {
        return measurementTools.Where(specification.IsSatisfiedBy).Select(item => item.Id).ToArray();
    }

    /// <summary>
    /// orderItemMeasurementSpecification picks the points to handle,
    /// measurementToolByMainMeasurementToolsSpecification picks the candidate replacement tools,
    /// and measurementPointByToolsSpecification decides for each point whether its slots are
    /// cleared.
    /// </summary>
    public static async Task UnassignFromMeasurementsInOrderItemAsync(
        this IReadOnlyCollection<Domain.Models.Measurements.MeasurementTool> measurementTools,
        Func<Specification<MeasurementPoint>, Task<List<MeasurementPoint>>> getMeasurementPointsAsync,
        Specification<MeasurementPoint> orderItemMeasurementSpecification,
        Specification<MeasurementPoint> measurementPointByToolsSpecification,
        MeasurementToolByMainMeasurementToolsSpecification measurementToolByMainMeasurementToolsSpecification,
        Func<Specification<Domain.Models.Measurements.MeasurementTool>, Task<List<Domain.Models.Measurements.MeasurementTool>>>
            getMeasurementToolsAsync)
    {
        var measurementPoints = await getMeasurementPointsAsync(orderItemMeasurementSpecification);
        // When no points match, the method returns before the tool load runs.
        if (measurementPoints.Empty()) return;

        var linkedMeasurementTools = await getMeasurementToolsAsync(measurementToolByMainMeasurementToolsSpecification);
        // The tools being unassigned are removed from the candidates, so none of them can be
        // promoted back into a slot; the match uses the element type's equality.
        linkedMeasurementTools = linkedMeasurementTools.Except(measurementTools).ToList();

        foreach (var measurementPoint in measurementPoints)
        {
            int? measurementToolId;
            // A cleared additional slot is refilled only if some remaining tool links to the
            // removed id; otherwise it stays null.
            if (measurementPointByToolsSpecification.IsSatisfiedBy(measurementPoint))
            {
                measurementToolId = measurementPoint.MeasurementAdditionalToolId;
                measurementPoint.MeasurementAdditionalToolId = null;
                if (measurementToolId.HasValue)
                    ChangeSecondaryTool(measurementPoint, linkedMeasurementTools, measurementToolId);
            }

            // The specification is tested again on the point as it was just changed, so clearing
            // the additional tool can affect whether the primary slot is handled.
            if (measurementPointByToolsSpecification.IsSatisfiedBy(measurementPoint))
            {
                measurementToolId = measurementPoint.MeasurementToolId;
                measurementPoint.MeasurementToolId = null;
                if (measurementToolId.HasValue)
                    ChangePrimaryTool(measurementPoint, linkedMeasurementTools, measurementToolId);
            }
        }
    }

    /// <summary>
    /// Example: tools 5, 6 and 7 link to removed tool 3. Tool 5 becomes the point's
    /// MeasurementToolId, and tools 6 and 7 get MainMeasurementToolId 5 with their navigation
    /// cleared.
    /// </summary>
    private static void ChangePrimaryTool(MeasurementPoint measurementPoint,
        List<Domain.Models.Measurements.MeasurementTool> linkedMeasurementTools,
        int? measurementToolId)
    {
        var linkedMeasurementTool = linkedMeasurementTools.Where(
            item => item.MainMeasurementToolId == measurementToolId)
            .ToList();

        // With no linked tool, the primary slot stays null as the caller left it.
        if (!linkedMeasurementTool.IsAny()) return;

        Domain.Models.Measurements.MeasurementTool mainMeasurementTool;
        if (linkedMeasurementTool.Count == 1)
        {
            mainMeasurementTool = linkedMeasurementTool.FirstOrDefault();
            mainMeasurementTool.ClearMainMeasurementTool();
        }
        else
        {
            mainMeasurementTool = linkedMeasurementTool.FirstOrDefault();
            mainMeasurementTool.ClearMainMeasurementTool();
            foreach (var measurementTool in linkedMeasurementTool.Skip(1))
            {
                measurementTool.MainMeasurementTool = null;
                measurementTool.MainMeasurementToolId = mainMeasurementTool.Id;
            }
        }

        measurementPoint.MeasurementToolId = mainMeasurementTool.Id;
    }

    /// <summary>
    /// Does the same promotion as ChangePrimaryTool for the additional slot, except that
    /// ClearMainMeasurementTool runs after the other tools are re-linked rather than before.
    /// </summary>
    private static void ChangeSecondaryTool(MeasurementPoint measurementPoint,
        List<Domain.Models.Measurements.MeasurementTool> linkedMeasurementTools,
        int? measurementToolId)
    {
        // The list is shared by all points and edited in place, so links changed here are the ones
        // later points see when they search it.
        var linkedMeasurementTool = linkedMeasurementTools.Where(
            item => item.MainMeasurementToolId == measurementToolId)
            .ToList();

        if (!linkedMeasurementTool.IsAny()) return;

        Domain.Models.Measurements.MeasurementTool mainMeasurementTool;
        if (linkedMeasurementTool.Count == 1)
        {
            mainMeasurementTool = linkedMeasurementTool.FirstOrDefault();
        }
        else
        {
            mainMeasurementTool = linkedMeasurementTool.FirstOrDefault();
            foreach (var measurementTool in linkedMeasurementTool.Skip(1))
            {
                measurementTool.MainMeasurementTool = null;
                measurementTool.MainMeasurementToolId = mainMeasurementTool.Id;
            }
        }

        mainMeasurementTool.ClearMainMeasurementTool();
        measurementPoint.MeasurementAdditionalToolId = mainMeasurementTool.Id;
    }

    /// <summary>
    /// Changes only IsAuxiliary. Every other field, including any main tool link, is left as it is.
    /// </summary>
    public static void ConvertAuxiliaryToMeasurementTool(this Domain.Models.Measurements.MeasurementTool measurementTool)
    {
        measurementTool.IsAuxiliary = false;
    }
}
