/*
 * Declares asynchronous operations on the tools of service order items. They upsert main,
 * auxiliary and additional tools, preselect tools for a batch, update and delete them, reset
 * automatic selection rules per employee, and read tool and range views. Only the two single-tool
 * upsert overloads return a MeasurementTool, and the two preselect methods return int arrays.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Descriptors.Base;
using MeasurementCommon.Service.Services.Tools.Descriptors;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Shared.Models.Measurements;
using Sydabex.Data.Views.ToolRange;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Measurements.Interfaces
{
    public interface IMeasurementToolService
    {
        /// <summary>
        /// In this overload the tool id and type are passed directly, while the other takes them
        /// inside a ChangeToolDescriptor; both return a MeasurementTool.
        /// </summary>
        Task<MeasurementTool> UpsertMeasurementToolAsync(int toolId, MeasurementToolType measurementToolType, int serviceOrderItemId);

        Task<MeasurementTool> UpsertMeasurementToolAsync(int serviceOrderItemId, ChangeToolDescriptor descriptor);

        Task UpsertAuxiliaryMeasurementToolsAsync(UpsertAuxiliaryMeasurementToolsDescriptor descriptor);

        Task UpdateAuxiliaryMeasurementToolsAsync(ReferenceStandardDescriptorBase descriptor);

        Task UpdateNotAuxiliaryMeasurementToolsAsync(ReferenceStandardDescriptorBase descriptor);

        Task UpsertAdditionalMeasurementToolsAsync(UpsertAdditionalMeasurementToolsDescriptor descriptor);

        /// <summary>
        /// Takes a session string in addition to the batch id, unlike
        /// PreSelectToolsByPreferencesAsync, which takes only the batch id.
        /// </summary>
        Task<int[]> PreSelectToolsAsync(int measurementBatchId, string session);

        Task RemoveUnassignedMeasurementToolsByItemAsync(int serviceOrderItemId);

        Task<UpdateMeasurementToolResultView> UpdateMeasurementsToolAsync(UpdateMeasurementsToolDescriptor descriptor);

        Task UpdateMeasurementToolAsync(MeasurementToolUpdateDescriptor descriptor);

        Task<int[]> GetAuxiliaryMeasurementToolTypeIdsByItemAsync(int serviceOrderItemId);

        Task<MeasurementToolSearchModel> GetMeasurementToolSearchModelAsync(MeasurementToolSearchDescriptor descriptor);

        Task<MeasurementToolView> GetMeasurementToolViewAsync(int measurementToolId);

        Task<List<ReferenceStandardView>> GetReferenceStandardViewsByOrderItemAsync(int serviceOrderItemId);

        /// <summary>
        /// The plural form takes only the employee id, while the singular form also takes a tool
        /// id.
        /// </summary>
        Task ResetAutomaticToolSelectionRulesAsync(int employeeId);

        Task ResetAutomaticToolSelectionRuleAsync(int employeeId, int toolId);

        Task<int[]> PreSelectToolsByPreferencesAsync(int measurementBatchId);

        /// <summary>
        /// One overload searches by descriptor and the other by a single measurement tool id; both
        /// return a list.
        /// </summary>
        Task<List<MeasurementToolView>> GetMeasurementToolViewsAsync(MeasurementToolViewsSearchDescriptor descriptor);

        Task<List<MeasurementToolView>> GetMeasurementToolViewsAsync(int measurementToolId);

        Task<List<MeasurementToolView>> GetAuxiliaryMeasurementToolViewsAsync(int serviceOrderItemId);

        Task<ToolRangeSelectionView> GetToolRangeSelectorViewsAsync(int[] measurementPointIds, MeasurementToolType measurementToolType);

        /// <summary>
        /// Delete needs the tool type as well as the id.
        /// </summary>
        Task DeleteAsync(int measurementToolId, MeasurementToolType measurementToolType);
    }
}
