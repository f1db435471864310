/*
 * Declares the asynchronous contract for MeasurementTool entities on top of the shared base
 * repository. Lookups take order item ids, tool ids, point ids or a
 * Specification<MeasurementTool>, and return entities, id lists or views. Several members come in
 * primary and secondary pairs with the same signature, so callers choose the tool slot by picking
 * the method.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.Measurements;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Sydabex.Core.Lib.Specifications;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using Sydabex.Core.Shared.Models.Measurements;

namespace MeasurementCommon.Storage.Repositories.Measurements.Interfaces;

public interface IMeasurementToolRepository : IBaseMeasurementRepository<MeasurementTool>
{
    Task<List<MeasurementTool>> GetMeasurementToolsByItemsAsync(int[] serviceOrderItemIds);
    Task<List<int>> GetUnassignedMeasurementToolIdsByItemAsync(int serviceOrderItemId);
    Task<MeasurementTool?> GetMeasurementToolAsync(Specification<MeasurementTool> specification);

    Task<List<MeasurementTool>> GetMeasurementToolsAsync(Specification<MeasurementTool> specification);
    Task<List<MeasurementTool>> GetMeasurementToolsByIdsAsync(int[] measurementToolIds);
    Task<int[]> GetAuxiliaryMeasurementToolTypeIdsByItemAsync(int serviceOrderItemId);
    /// <summary>
    /// Both ids in the tuple are nullable, so a measurement may report neither, one or both tools.
    /// </summary>
    Task<(int? primaryToolId, int? secondaryToolId)> GetToolIdsViewByMeasurementAsync(int measurementId);
    Task<List<MeasurementToolView>> GetMeasurementToolViewsAsync(Specification<MeasurementTool> specification);
    Task<List<MeasurementToolView>> GetMeasurementToolViewsAsync(int measurementToolId);
    /// <summary>
    /// Returns a non-nullable view, unlike the selection views below that can complete with null.
    /// </summary>
    Task<MeasurementToolView> GetMeasurementToolViewAsync(int measurementToolId);
    Task<MeasurementToolView> GetReferenceStandardViewByOrderItemAsync(int toolId, int serviceOrderItemId);
    Task<List<ReferenceStandardView>> GetReferenceStandardViewsByOrderItemAsync(int serviceOrderItemId, int employeeId);
    Task<int?> FindFirstMatchingAuxiliaryToolIdAsync(int serviceOrderItemId, int toolTypeId);

    Task<List<MeasurementTool>> GetNotAssignedMeasurementToolsAsync(int[] serviceOrderItemIds);
    Task<List<MeasurementTool>> GetRedundantAuxiliaryToolsAsync(int[] serviceOrderItemIds);
    Task<MeasurementToolExtendView> GetMeasurementToolExtendViewByToolAsync(int toolId);
    Task<List<MeasurementToolExtendView>> GetMeasurementToolExtendViewsByToolAsync(int[] toolIds);
    Task<MeasurementToolSelectionView?> GetPrimaryMeasurementToolSelectionViewAsync(int measurementToolId);
    Task<MeasurementToolSelectionView?> GetSecondaryMeasurementToolSelectionViewAsync(int measurementToolId);
    Task<List<MeasurementToolRangesAvailableView>> GetMeasurementToolRangesAvailableViewsAsync(IEnumerable<int> measurementToolIds);
    /// <summary>
    /// Each tuple element pairs a range-mode flag with a nullable tool id and a nullable
    /// application mode, so a caller must handle a missing tool or a missing mode per entry. The
    /// secondary variant has the same shape.
    /// </summary>
    Task<List<(bool UseRangeMode, int? ToolId, ToolApplicationMode? ToolApplicationMode)>> GetPrimaryMeasurementToolToolIdsAsync(int[] measurementPointIds);
    Task<List<(bool UseRangeMode, int? ToolId, ToolApplicationMode? ToolApplicationMode)>> GetSecondaryMeasurementToolToolIdsAsync(int[] measurementPointIds);
    Task<List<MeasurementToolFormView>> GetMeasurementToolFormViewsAsync(int measurementBatchId);
    /// <summary>
    /// Combines point ids, a MeasurementToolType and a list of tool ids, and returns a flat list of
    /// modes rather than a per-point mapping.
    /// </summary>
    Task<List<ToolApplicationMode>> GetToolApplicationModesAsync(int[] measurementPointIds,
        MeasurementToolType measurementToolType, List<int> toolIds);
}
