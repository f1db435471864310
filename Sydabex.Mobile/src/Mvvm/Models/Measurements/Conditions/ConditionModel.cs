/*
 * Loads and refreshes measurement condition data for the UI in two forms: the conditions of an
 * existing measurement condition, and the sandbox conditions of a service order item. For an
 * existing condition, factor values are first filled from the sandbox, either all factors or only
 * the empty ones depending on the view's flags. They are then updated from the chosen
 * environment's factors and the asset's station, and the result is either wrapped into a new
 * ConditionDataModel with site rooms or pushed into an existing one. The sandbox variants apply
 * environment factors without a station. Condition overrides for a batch go straight to the
 * measurement command service.
 */
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Services.Measurements;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Views.Conditions;
using Sydabex.Core;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.Sandbox;
using Sydabex.Core.Lib.Models;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Services.Services.Application;
using Sydabex.Services.Services.Application.Interfaces;
using Sydabex.Services.Services.Assets.Interfaces;
using Sydabex.Services.Services.Measurements;
using Sydabex.Services.Services.Measurements.Interfaces;
using Sydabex.Services.Services.Orders;
using Sydabex.Services.Services.Orders.Interfaces;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Mvvm.Models.Measurements.Conditions
{
    public class ConditionModel : BaseModel
    {
        /// <summary>
        /// Builds a fresh data model in three steps: sandbox fill, optional environment update,
        /// then the site-room lookup. The environment id is passed to the factory only when one was
        /// supplied.
        /// </summary>
        public async Task<ConditionDataModel> GetMeasurementConditionDataModelAsync(int measurementConditionId, int? environmentId)
        {
            var measurementConditionService = DependencyResolver.Resolve<IMeasurementConditionService>();
            var serviceOrderItemService = DependencyResolver.Resolve<IOrderItemService>();
            int? selectedEnvironmentId = null;

            var conditionView = await measurementConditionService.GetMeasurementConditionViewAsync(measurementConditionId);

            // A full sandbox refresh takes priority; the empty-factor refresh is considered only
            // when the full one is not needed.
            if (conditionView.NeedToUpdateFromSandbox())
            {
                // When the view has no factor list, an empty id array is sent, so no factor ids
                // are requested.
                var conditionFactorViews = await measurementConditionService.GetSandboxConditionFactorViewsAsync(conditionView.ServiceOrderItemId, conditionView.ConditionFactorViews?.Select(item => item.FactorId) ?? new EnvironmentFactors[0]);

                SandboxUtil.ApplySandboxConditionFactors(conditionView.ConditionFactorViews, conditionFactorViews);
            }
            else if (conditionView.NeedToUpdateEmptyFactors())
            {
                // Only factors without a value are requested, so values already entered survive.
                // For example, with temperature 21 and humidity unset, only the humidity id is
                // sent.
                var emptyFactorViews = conditionView.ConditionFactorViews.Where(item => !item.FactorValue.HasValue);
                var conditionFactorViews = await measurementConditionService.GetSandboxConditionFactorViewsAsync(conditionView.ServiceOrderItemId, emptyFactorViews.Select(item => item.FactorId));

                SandboxUtil.ApplySandboxConditionFactors(conditionView.ConditionFactorViews, conditionFactorViews);
            }

            if (environmentId != null)
            {
                var environmentFactorService = DependencyResolver.Resolve<IEnvironmentFactorService>();
                var stationService = DependencyResolver.Resolve<IStationService>();
                var environmentFactors = await environmentFactorService.GetEnvironmentFactorViewsByEnvironmentAsync(environmentId.Value);
                // An asset-less condition looks up the station for asset id 0.
                var selectedStationId = await stationService.GetStationIdByAssetAsync(conditionView.AssetId ?? 0);

                SandboxUtil.UpdateConditionFactors(conditionView.ConditionFactorViews, environmentFactors, selectedStationId);

                selectedEnvironmentId = environmentId;
            }

            // Tool and asset site rooms are scoped to App.CurrentCompanyId and to this condition's
            // order item and measurement point.
            var serviceOrderItemSiteRooms = await serviceOrderItemService.GetToolAndAssetSiteRoomsAsync(App.CurrentCompanyId, conditionView.ServiceOrderItemId, conditionView.MeasurementPointId);

            return ConditionDataModel.CreateForEnvironment(conditionView, measurementConditionId, serviceOrderItemSiteRooms, selectedEnvironmentId);
        }

        /// <summary>
        /// Runs the same sandbox and environment steps as the getter, but updates the given data
        /// model in place. It does not reload site rooms and takes the order item id from the
        /// condition view.
        /// </summary>
        public async Task UpdateMeasurementConditionDataModelAsync(ConditionDataModel dataModel, int serviceOrderItemId, int measurementConditionId, int? environmentId)
        {
            var measurementConditionService = DependencyResolver.Resolve<IMeasurementConditionService>();

            var conditionView = await measurementConditionService.GetMeasurementConditionViewAsync(measurementConditionId);

            if (conditionView.NeedToUpdateFromSandbox())
            {
                var conditionFactorViews = await measurementConditionService.GetSandboxConditionFactorViewsAsync(conditionView.ServiceOrderItemId, conditionView.ConditionFactorViews?.Select(item => item.FactorId) ?? new EnvironmentFactors[0]);

                SandboxUtil.ApplySandboxConditionFactors(conditionView.ConditionFactorViews, conditionFactorViews);
            }
            else if (conditionView.NeedToUpdateEmptyFactors())
            {
                var emptyFactorViews = conditionView.ConditionFactorViews.Where(item => !item.FactorValue.HasValue);
                var conditionFactorViews = await measurementConditionService.GetSandboxConditionFactorViewsAsync(conditionView.ServiceOrderItemId, emptyFactorViews.Select(item => item.FactorId));

                SandboxUtil.ApplySandboxConditionFactors(conditionView.ConditionFactorViews, conditionFactorViews);
            }

            if (environmentId != null)
            {
                var environmentFactorService = DependencyResolver.Resolve<IEnvironmentFactorService>();
                var stationService = DependencyResolver.Resolve<IStationService>();
                var environmentFactors = await environmentFactorService.GetEnvironmentFactorViewsByEnvironmentAsync(environmentId.Value);
                var selectedStationId = await stationService.GetStationIdByAssetAsync(conditionView.AssetId ?? 0);

                SandboxUtil.UpdateConditionFactors(conditionView.ConditionFactorViews, environmentFactors, selectedStationId);
            }

            dataModel.UpdateEnvironmentConditions(conditionView);
        }

        /// <summary>
        /// If no sandbox view exists, the environment update is skipped, site rooms stay an empty
        /// list, and the factory receives a null view.
        /// </summary>
        public async Task<ConditionDataModel> GetSandboxConditionDataModelAsync(int serviceOrderItemId, int measurementBatchId, MeasurementBatchType batchType, int? environmentId)
        {
            var sandboxView = await DependencyResolver.Resolve<IMeasurementConditionService>().GetSandboxConditionViewAsync(serviceOrderItemId);
            var serviceOrderItemSiteRooms = new System.Collections.Generic.List<CoreListItem<string, int>>();

            if (sandboxView != null)
            {
                if (environmentId != null)
                {
                    var environmentFactors = await DependencyResolver.Resolve<IEnvironmentFactorService>().GetEnvironmentFactorViewsByEnvironmentAsync(environmentId.Value);

                    // No station id is passed here, unlike the existing-condition path.
                    SandboxUtil.UpdateConditionFactors(sandboxView.ConditionFactorViews, environmentFactors, null);
                }

                // Vendor and asset site rooms are used here, rather than the tool and asset rooms
                // used for existing conditions.
                serviceOrderItemSiteRooms = await DependencyResolver.Resolve<IOrderItemService>().GetVendorAndAssetSiteRoomsAsync(App.CurrentCompanyId, serviceOrderItemId);
            }

            return ConditionDataModel.CreateForSandBox(sandboxView, batchType, measurementBatchId, serviceOrderItemSiteRooms, environmentId);
        }

        /// <summary>
        /// The data model is updated even when the sandbox view is null; environment factors are
        /// applied only when both a view and an environment id exist.
        /// </summary>
        public async Task UpdateSandboxConditionDataModelAsync(ConditionDataModel dataModel, int serviceOrderItemId, int measurementBatchId, MeasurementBatchType batchType, int? environmentId)
        {
            var sandboxView = await DependencyResolver.Resolve<IMeasurementConditionService>().GetSandboxConditionViewAsync(serviceOrderItemId);
            if (sandboxView != null && environmentId != null)
            {
                var environmentFactors = await DependencyResolver.Resolve<IEnvironmentFactorService>().GetEnvironmentFactorViewsByEnvironmentAsync(environmentId.Value);

                SandboxUtil.UpdateConditionFactors(sandboxView.ConditionFactorViews, environmentFactors, null);
            }

            dataModel.UpdateSandBoxConditions(sandboxView);
        }

        /// <summary>
        /// ToList copies the factors into a list for the command call, so a null collection throws
        /// here.
        /// </summary>
        public async Task OverrideConditionsAsync(int measurementBatchId, System.Collections.Generic.ICollection<ConditionFactorDescriptor> factors)
        {
            await DependencyResolver.Resolve<IMeasurementCommandService>().OverrideMeasurementConditionsAsync(measurementBatchId, factors.ToList());
        }
    }
}
