/*
 * Gives the tool screens their data and actions by resolving tool, measurement-tool and
 * measurement-command services on each call and passing requests through. The injected context
 * decides two things shared across methods: whether tool lists are limited to a vendor site, and
 * which employee the automatic selection rules are reset for. Tool lists and counts can be
 * filtered by preferences read for a measurement batch. Tool ranges are applied to points
 * automatically only when a single choice exists.
 */
#region

using System.Threading.Tasks;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Data.Filters.Tool;
using Sydabex.Data.Repositories.Interfaces.Orders;
using Sydabex.Data.Views.Orders.Items;
using Sydabex.Services.Services.Assets.Interfaces;

#endregion

namespace Sydabex.Mobile.Mvvm.Models.Tools
{
#region

using System;
using System.Collections.Generic;
using System.Linq;
using MeasurementCommon.Service.Services.Tools.Descriptors;
using MeasurementCommon.Storage.Views;
using Sydabex.Core.Lib;
using Sydabex.Core.Shared.Models.Measurements;
using Sydabex.Data.Views.Tools;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;

#endregion

public sealed class ToolModel : BaseModel
{
#region Fields

  /// <summary>
  /// Supplies LimitToolBySite and EmployeeId; it is set once in the constructor.
  /// </summary>
  private readonly ISydabexContext _sydabexContext;

#endregion

#region Properties

  /// <summary>
  /// Must be set before UnselectAdditionalToolAsync runs, because that method reads its Id.
  /// </summary>
  public MeasurementPointViewModel MeasurementPointViewModel { get; set; }

#endregion

#region  Constructors and Destructors

  public ToolModel(ISydabexContext sydabexContext)
  {
    _sydabexContext = sydabexContext;
  }

#endregion

#region Public Methods

  public async Task<List<FulfilmentToolGroupView>> LoadToolGroupsListAsync(int? toolTypeId, int? vendorSiteId)
  {
    // The site id is passed only when the context limits tools by site; otherwise null goes in its
    // place.
    return await DependencyResolver.Resolve<IToolService>().GetToolGroupViewsAsync(
             toolTypeId, _sydabexContext.LimitToolBySite ? vendorSiteId : null);
  }

  /// <summary>
  /// Gets the measurement tool view for the given tool.
  /// </summary>
  /// <param name="measurementToolId">primary tool id</param>
  public async Task<MeasurementToolView> GetMeasurementToolViewAsync(int? measurementToolId)
  {
    // A missing tool id returns an empty view without calling the service.
    if (!measurementToolId.HasValue)
    {
      return new MeasurementToolView();
    }

    return await DependencyResolver.Resolve<IMeasurementToolService>()
      .GetMeasurementToolViewAsync(measurementToolId.Value);
  }

  public async Task UnselectAdditionalToolAsync()
  {
    await DependencyResolver.Resolve<IMeasurementCommandService>()
      .UnassignSecondaryToolAsync(MeasurementPointViewModel.Id);
  }

  /// <summary>
  /// Thin pass-through; it matches the primary branch of UpsertMeasurementToolAsync, as the next
  /// method matches the secondary one.
  /// </summary>
  public async Task<ChangePrimaryToolResultView> ChangePrimaryToolAsync(ChangeToolDescriptor descriptor)
  {
    return await DependencyResolver.Resolve<IMeasurementCommandService>().ChangePrimaryToolAsync(descriptor);
  }

  public async Task<ChangePrimaryToolResultView> ChangeSecondaryToolAsync(ChangeToolDescriptor descriptor)
  {
    return await DependencyResolver.Resolve<IMeasurementCommandService>().ChangeSecondaryToolAsync(descriptor);
  }

  public async Task AddAuxiliaryToolsAsync(AddAuxiliaryToolsDescriptor descriptor)
  {
    await DependencyResolver.Resolve<IMeasurementCommandService>().AddAuxiliaryToolsAsync(descriptor);
  }

  /// <summary>
  /// Handles each point separately and applies tool ranges only when the choice is unambiguous.
  /// Points with several options are left unchanged.
  /// </summary>
  public async Task TryAssignToolRangeToPointsAsync(int[] pointIdsToAssign, MeasurementToolType measurementToolType)
  {
    var toolRangeService = DependencyResolver.Resolve<IMeasurementToolService>();
    // Each point triggers its own selector query, so service calls grow with the array; an empty
    // array does nothing.
    foreach (var id in pointIdsToAssign)
    {
      var views = await toolRangeService.GetToolRangeSelectorViewsAsync(new[] { id }, measurementToolType);
      var measurementCommandService = DependencyResolver.Resolve<IMeasurementCommandService>();
      // In point mode, exactly one group means every range in that group is applied to the point.
      if (views.ToolApplicationMode == ToolApplicationMode.MeasurementPoints &&
          views.ToolRangeSelectorGroupViews.Count == 1)
      {
        var pointToolRangeViews = MeasurementPointToolRangeView.CreateViews(new[] { id },
          views.ToolRangeSelectorGroupViews.FirstOrDefault().ToolRangeSelectorViews.Select(item => item.ToolRangeId)
            .ToArray());
        await measurementCommandService.ApplyToolRangeToMeasurementPointsAsync(measurementToolType,
          pointToolRangeViews);
      }

      // In any other mode, exactly one selectable range is applied. The two checks exclude each
      // other by mode, so at most one apply runs per point.
      if (views.ToolApplicationMode != ToolApplicationMode.MeasurementPoints &&
          views.ToolRangeSelectorViews.Count == 1)
      {
        var pointToolRangeViews = MeasurementPointToolRangeView.CreateViews(new[] { id },
          views.ToolRangeSelectorViews.Select(item => item.ToolRangeId).ToArray());
        await measurementCommandService.ApplyToolRangeToMeasurementPointsAsync(measurementToolType,
          pointToolRangeViews);
      }
    }
  }


  public async Task<List<FulfilmentToolView>> LoadToolsListAsync(int? toolTypeId, int? measurementBatchId, ToolFilter filter, int? vendorSiteId)
  {
    var serviceOrderItemRepository = DependencyResolver.Resolve<IServiceOrderItemRepository>();
    // Batch preferences are read only when a batch id is given; without one, null goes into the
    // filter criteria.
    var measurementBatchView = measurementBatchId.HasValue
      ? await serviceOrderItemRepository.GetAssetToolPreferenceViewAsync(
          measurementBatchId.Value)
      : null;

    var filterCriteria = AssetToolPreferenceFilter.Create(
      filter, measurementBatchView, _sydabexContext, toolTypeId, null);

    // Preselection filters never return tools from here, nor do the manual entry forms (find a
    // tool, enter a reagent), which show no list; the list is empty.
    if (filter == ToolFilter.MeasurementPointPreselection || filter == ToolFilter.MeasurementBatchPreselection
        || filter == ToolFilter.FindTool || filter == ToolFilter.EnterReagent)
    {
      return new List<FulfilmentToolView>();
    }

    return await DependencyResolver.Resolve<IToolService>().GetToolViewsAsync(
      toolTypeId, filter, _sydabexContext.LimitToolBySite ? vendorSiteId : null, null, filterCriteria);
  }

  /// <summary>
  /// Unlike LoadToolsListAsync, this builds no preference criteria and passes the optional area id
  /// instead.
  /// </summary>
  public async Task<List<FulfilmentToolView>> LoadGroupedToolsListAsync(int? toolTypeId, ToolFilter filter, int? vendorSiteId, int? areaId = null)
  {
    return await DependencyResolver.Resolve<IToolService>().GetToolViewsAsync(
             toolTypeId, filter, _sydabexContext.LimitToolBySite ? vendorSiteId : null, areaId);
  }

  public async Task<ToolsCountView> LoadToolsCountViewAsync(int? toolTypeId, int? vendorSiteId, int? measurementBatchId)
  {
    var serviceOrderItemRepository = DependencyResolver.Resolve<IServiceOrderItemRepository>();
    var measurementBatchView = measurementBatchId.HasValue
      ? await serviceOrderItemRepository.GetAssetToolPreferenceViewAsync(
          measurementBatchId.Value)
      : null;

    // Counts always use the multiple asset assignment filter, regardless of the caller.
    var filterCriteria = AssetToolPreferenceFilter.Create(ToolFilter.MultipleAssetAssignment, measurementBatchView,
      _sydabexContext, toolTypeId, null);

    return await DependencyResolver.Resolve<IToolService>().GetToolsCountViewAsync(toolTypeId,
      _sydabexContext.LimitToolBySite ? vendorSiteId : null,
      filterCriteria);
  }

  public async Task<MeasurementToolSearchModel> GetMeasurementToolSearchModelAsync(MeasurementToolSearchDescriptor descriptor)
  {
    return await DependencyResolver.Resolve<IMeasurementToolService>().GetMeasurementToolSearchModelAsync(descriptor);
  }

  /// <summary>
  /// Dispatches by tool type to the primary or secondary change. Any other type makes no call and
  /// returns null.
  /// </summary>
  public async Task<ChangePrimaryToolResultView> UpsertMeasurementToolAsync(ChangeToolDescriptor descriptor, MeasurementToolType measurementToolType)
  {
    var measurementCommandService = DependencyResolver.Resolve<IMeasurementCommandService>();
    switch (measurementToolType)
    {
      case MeasurementToolType.Primary:
        return await measurementCommandService.ChangePrimaryToolAsync(descriptor);
      case MeasurementToolType.Secondary:
        return await measurementCommandService.ChangeSecondaryToolAsync(descriptor);
      default:
        return null;
    }

  }

  public async Task UpdateMeasurementToolAsync(MeasurementToolUpdateDescriptor descriptor)
  {
    await DependencyResolver.Resolve<IMeasurementToolService>().UpdateMeasurementToolAsync(descriptor);
  }

  public async Task ResetAutomaticToolSelectionRulesAsync()
  {
    // Resets the stored rules for the current employee, then records Employee as both the rule and
    // the tool selection scope in settings, stored as enum names.
    await DependencyResolver.Resolve<IMeasurementToolService>()
      .ResetAutomaticToolSelectionRulesAsync(_sydabexContext.EmployeeId);

    Sydabex.Core.Helpers.Settings.RuleSelectionScope = RuleSelectionScope.Employee.ToString();
    Sydabex.Core.Helpers.Settings.ToolSelectionScope = ToolSelectionScope.Employee.ToString();
  }

#endregion
}
}
