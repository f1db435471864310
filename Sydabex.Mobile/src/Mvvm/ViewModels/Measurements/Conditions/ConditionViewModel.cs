/*
 * Lets the user edit the environment conditions for a measurement, either as a sandbox or as a
 * stored measurement condition. InitializeAsync reads the navigation data and loads a
 * ConditionDataModel along the matching path. It then recomputes the derived Z-factor and
 * air-buoyancy values and prepares an order-item info view model. Commands edit single factors:
 * value changes trigger recalculation, and unit taps cycle the unit and convert the value. Other
 * commands re-read the environment into DataModel, save all factors, or override the flagged
 * factors after a confirmation popup. DataModel, _model and the ids captured while loading are the
 * state shared by these steps.
 */
using Newtonsoft.Json;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.EnvFactorUom;
using Sydabex.Core.Lib.Measurements.Conditions.Utils;
using Sydabex.Core.Models;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.Extensions;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Mobile.Mvvm.Models.Measurements.Conditions;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.NavigationServices;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements.Conditions
{
    public class ConditionViewModel : BaseMeasurementsViewModel
    {
        #region Commands

        private SydabexCommand _updateMeasurementConditionCommand;
        private SydabexCommand _readEnvironmentCommand;
        private Command<ConditionFactorDataModel> _factorValueChangedCommand;
        private Command<ConditionFactorDataModel> _factorValueTextChangedCommand;
        private Command<ConditionFactorDataModel> _factorUomChangedCommand;
        private SydabexCommand _cancelCommand;
        private Command<ConditionFactorDataModel> _updateOverridenFlagCommand;
        private SydabexCommand _overrideConditionsCommand;

        public DisplayAssetPriorityDataModel DisplayAssetPriorityModel { get; set; }
        #endregion
        #region RuntimeData
        private string _descriptiveMessage;
        public string DescriptiveMessage
        {
            get => _descriptiveMessage;
            set
            {
                if (value == _descriptiveMessage) return;
                _descriptiveMessage = value;
                OnPropertyChanged();
            }
        }

        private bool _isVisibleDescriptiveMessage;
        public bool IsVisibleDescriptiveMessage
        {
            get => _isVisibleDescriptiveMessage;
            set
            {
                if (value == _isVisibleDescriptiveMessage) return;
                _isVisibleDescriptiveMessage = value;
                OnPropertyChanged();
            }
        }

        #endregion

        /// <summary>
        /// Created in the constructor and set to null in Cleanup, so loading, reading and
        /// overriding only work before Cleanup.
        /// </summary>
        private ConditionModel _model;

        /// <summary>
        /// Set only by the sandbox load. OverrideConditionsAsync returns early while it is null, so
        /// overriding only happens for sandbox conditions.
        /// </summary>
        private int? MeasurementBatchId { get; set; }
        /// <summary>
        /// Set only by the non-sandbox load. ReadEnvironmentCommandAsync sends 0 through
        /// GetValueOrDefault if it was never set.
        /// </summary>
        private int? MeasurementConditionId { get; set; }
        private bool IsSandbox { get; set; }
        private MeasurementBatchType BatchType { get; set; }
        private ConditionDataModel _dataModel;
        public ConditionDataModel DataModel
        {
            get => _dataModel;
            set
            {
                if (value == _dataModel)
                    return;

                _dataModel = value;
                OnPropertyChanged();
            }
        }

        public bool ReturnToMeasurementForm { get; set; }



        public ConditionViewModel()
        {
            _model = new ConditionModel();
        }

        /// <summary>
        /// Disposes DataModel but keeps the reference, while DisplayAssetPriorityModel and _model
        /// are set to null.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            DisplayAssetPriorityModel = null;
            _model = null;
            DataModel?.Dispose();
        }

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            // This model supplies the fields common to both paths. The sandbox-specific or
            // measurement-specific model is read from the same navigationData below.
            var data = navigationData.GetDataOfType<EnvironmentConditionNavigationModel>();
            this.ServiceOrderItemId = data.ServiceOrderItemId;
            this.BatchType = data.BatchType;
            this.IsSandbox = data.IsSandbox;

            DisplayAssetPriorityModel = data.DisplayAssetPriorityModel;

            // ReadingSet batches use the reading page; every other batch type uses the
            // point-by-point page.
            this.CurrentMeasurementViewPage = data.BatchType == MeasurementBatchType.ReadingSet
                ? MeasurementViewPage.ReadingMeasurement
                : MeasurementViewPage.PointByPointMeasurement;

            // IsSandbox also chooses the path in ReadEnvironmentCommandAsync, so each path later
            // uses the id that its own load stored here.
            if (data.IsSandbox)
            {
                var sandboxConditionNavigationModel = navigationData.GetDataOfType<SandboxConditionNavigationModel>();
                await LoadSanboxAsync(sandboxConditionNavigationModel.ServiceOrderItemId,
                    sandboxConditionNavigationModel.MeasurementBatchId,
                    sandboxConditionNavigationModel.BatchType);
            }
            else
            {
                var measurementConditionNavigationModel =
                    navigationData.GetDataOfType<MeasurementConditionNavigationModel>();
                await LoadMeasurementConditionAsync(measurementConditionNavigationModel.MeasurementConditionId);
            }

            // Derived factors are recomputed once after loading, because the change commands only
            // recompute them when a factor is edited.
            this.CalculateZFactor();
            this.CalculateAirBuoyancy();

            var orderItemInfoViewNavigationModel = new OrderItemInfoViewNavigationModel()
            {
                ServiceOrderItemId = this.ServiceOrderItemId,
                DisplayAssetPriorityModel = data.DisplayAssetPriorityModel
            };

            // A new info view model is built on every initialization and given its own navigation
            // model, not the one passed in here.
            OrderItemInfoViewModel = new OrderItemInfoViewModel();
            await OrderItemInfoViewModel.InitializeAsync(orderItemInfoViewNavigationModel);

            // The base initialization runs last, after DataModel and the info view model are
            // ready.
            await base.InitializeAsync(navigationData);
        }

        #region LoadDataModels

        /// <summary>
        /// InitializeAsync passes no environmentId, so the first load always uses null.
        /// </summary>
        private async Task LoadSanboxAsync(int serviceOrderItemId, int measurementBatchId, MeasurementBatchType batchType, int? environmentId = null)
        {
            // Assigning DataModel raises PropertyChanged. MeasurementBatchId is stored only after
            // the fetch completes, so a failed fetch leaves it unset.
            DataModel = await _model.GetSandboxConditionDataModelAsync(
                serviceOrderItemId,
                measurementBatchId,
                batchType,
                environmentId);

            MeasurementBatchId = measurementBatchId;
        }

        private async Task UpdateSandBoxConditionAsync(int serviceOrderItemId, int measurementBatchId, MeasurementBatchType batchType, int? environmentId)
        {
            // Hands the current DataModel to the model layer without reassigning it, so DataModel
            // keeps the same instance and no DataModel change notification is raised here.
            await _model.UpdateSandboxConditionDataModelAsync(DataModel, serviceOrderItemId, measurementBatchId, batchType, environmentId);
        }

        private async Task LoadMeasurementConditionAsync(int measurementConditionId, int? environmentId = null)
        {
            DataModel = await _model.GetMeasurementConditionDataModelAsync(measurementConditionId, environmentId);

            MeasurementConditionId = measurementConditionId;
        }

        private async Task UpdateMeasurementConditionAsync(int serviceOrderItemId, int measurementConditionId, int? environmentId)
        {
            await _model.UpdateMeasurementConditionDataModelAsync(DataModel, serviceOrderItemId, measurementConditionId, environmentId);
        }

        #endregion

        #region COMMANDS

        /// <summary>
        /// Validation, saving, messaging and navigation all run inside ExecuteAsync.
        /// </summary>
        public SydabexCommand UpdateMeasurementConditionCommand => _updateMeasurementConditionCommand ??
                                                                  (_updateMeasurementConditionCommand = new SydabexCommand(
                                                                      async () => await ExecuteAsync(UpdateMeasurementConditionCommandAsync)));


        public SydabexCommand ReadEnvironmentCommand => _readEnvironmentCommand ??
                                                       (_readEnvironmentCommand = new SydabexCommand(
                                                           async () => await ExecuteAsync(ReadEnvironmentCommandAsync)));

        /// <summary>
        /// The can-execute check validates the factor. FactorValueReCalculate then recomputes only
        /// the derived factors that depend on the factor that changed.
        /// </summary>
        public Command<ConditionFactorDataModel> FactorValueChangedCommand => _factorValueChangedCommand ??
                                                                              (_factorValueChangedCommand =
                                                                                  new Command<ConditionFactorDataModel>(
                                                                                      FactorValueReCalculate,
                                                                                      conditionFactor => conditionFactor.ValidateFactorValue()));

        /// <summary>
        /// Text edits only update the modification time; derived values are recomputed by
        /// FactorValueChangedCommand.
        /// </summary>
        public Command<ConditionFactorDataModel> FactorValueTextChangedCommand => _factorValueTextChangedCommand ??
                                                                              (_factorValueTextChangedCommand =
                                                                                  new Command<ConditionFactorDataModel>(
                                                                                        conditionFactor => conditionFactor.UpdateLastModifiedOnUtc(),
                                                                                      conditionFactor => conditionFactor.ValidateFactorValue()));

        public SydabexCommand OverrideConditionsCommand => _overrideConditionsCommand ?? (_overrideConditionsCommand =
                                                               new SydabexCommand(async () => await ExecuteAsync(OverrideConditionsAsync)));

        public Command<ConditionFactorDataModel> UpdateOverridenFlagCommand => _updateOverridenFlagCommand ??
                                                                               (_updateOverridenFlagCommand =
                                                                                   new Command<ConditionFactorDataModel>(
                                                                                       UpdateOverrideFlag));

        /// <summary>
        /// Toggles the flag and then recomputes DataModel.AnyOverrideFlagEnabled, which
        /// OverrideConditionsAsync checks before doing anything.
        /// </summary>
        private void UpdateOverrideFlag(ConditionFactorDataModel conditionFactor)
        {
            conditionFactor.Overriden = !conditionFactor.Overriden;

            DataModel.CalculateAnyOverrideFlagEnabled();
        }

        public Command<ConditionFactorDataModel> ChangeFactorUomCommand => _factorUomChangedCommand ?? (_factorUomChangedCommand =
                                                                               new Command<ConditionFactorDataModel>(conditionFactor =>
                                                                               {
                                                                                   // Index of the next unit. With three units and the
                                                                                   // current one at index 2, this gives 3, which is
                                                                                   // past Count - 1 = 2, so the unit wraps to the
                                                                                   // first. A unit missing from the list gives IndexOf
                                                                                   // -1, so it becomes 0, the first unit.
                                                                                   var currentIndex = conditionFactor.ValidUoms.IndexOf(conditionFactor.FactorUom) + 1;
                                                                                   // Kept so the conversion below knows which unit the
                                                                                   // value was in.
                                                                                   var previousUom = conditionFactor.FactorUom;

                                                                                   conditionFactor.FactorUom = currentIndex > conditionFactor.ValidUoms.Count -1 ?
                                                                                                               conditionFactor.ValidUoms.First() :
                                                                                                               conditionFactor.ValidUoms[currentIndex];

                                                                                   // The value follows its unit.
                                                                                   conditionFactor.FactorValue.Value = EnvironmentFactorUomConverter.Convert(
                                                                                       conditionFactor.FactorId, conditionFactor.FactorValue.Value, previousUom, conditionFactor.FactorUom);

                                                                                   // Looks up the valid range for the new unit, since
                                                                                   // the old limits were expressed in the previous
                                                                                   // unit.
                                                                                   var resultValidRange = EnvironmentFactorValidRange
                                                                                       .GetValidUomRange(conditionFactor.FactorId, conditionFactor.FactorUom);

                                                                                   // With no known range for this factor and unit, the
                                                                                   // old limits stay and the converted value is not
                                                                                   // revalidated.
                                                                                   if (resultValidRange == null) return;

                                                                                   conditionFactor.ValidRangeMin = (decimal)resultValidRange.Min;
                                                                                   conditionFactor.ValidRangeMax = (decimal)resultValidRange.Max;

                                                                                   // Revalidates the converted value against the new
                                                                                   // limits.
                                                                                   conditionFactor.FactorValue.Validate();
                                                                               }));

        /// <summary>
        /// Goes back without saving, so edits made on this page are not written.
        /// </summary>
        public SydabexCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new SydabexCommand(async () =>
                                                  {
                                                      await this.NavigationService.GoToPreviousPageAsync();
                                                  }));

        #endregion

        #region Logic


        private void FactorValueReCalculate(ConditionFactorDataModel conditionFactor)
        {
            // Only these four factors trigger recalculation. Edits to any other factor, including
            // the derived ones, change nothing else.
            switch (conditionFactor.FactorId)
            {
                case EnvironmentFactors.Temperature:
                case EnvironmentFactors.Pressure:
                    this.CalculateZFactor();
                    this.CalculateAirBuoyancy();
                    break;
                case EnvironmentFactors.Humidity:
                    this.CalculateAirBuoyancy();
                    break;
                case EnvironmentFactors.N2:
                    this.CalculateZFactor();
                    break;
            }
        }

        private void CalculateZFactor()
        {
            // All factors are converted before the target is looked up. The derived value is
            // computed from this snapshot of the current inputs.
            var conditionFactors = DataModel.ConditionFactors.ToConditionFactorModels();

            var zFactorDataModel = DataModel.ConditionFactors.GetZFactorFactor();
            // If the page has no Z-factor entry, the computed value is not written anywhere.
            if (zFactorDataModel != null)
            {
                zFactorDataModel.FactorValue.Value = ConditionFactorUtil.RecalulateConditionFactors(
                    EnvironmentFactors.ZFactor, conditionFactors);
            }
        }

        private void CalculateAirBuoyancy()
        {
            var conditionFactors = DataModel.ConditionFactors.ToConditionFactorModels();

            var airBuoyancyDataModel = DataModel.ConditionFactors.GetAirBuoyancyFactor();
            if (airBuoyancyDataModel != null)
            {
                airBuoyancyDataModel.FactorValue.Value = ConditionFactorUtil.RecalulateConditionFactors(
                    EnvironmentFactors.AirBouyancyRho, conditionFactors);
            }
        }

        private async Task UpdateMeasurementConditionCommandAsync()
        {
            // One invalid factor stops the save with an alert, before anything is written to the
            // settings or the service.
            if (DataModel.ConditionFactors.Any(item => !item.ValidateFactorValue()))
            {
                await this.NavigationService.AlertAsync(Resources.Sydabex_Environment_InputValues, "", "");
                return;
            }

            #region Setting the last environment conditions in the setting

            // Factors without a value are dropped before the list is stored as JSON.
            var currentEnvironmentConditionModels = SydabexMapper.Map<List<ConditionFactorDataModel>,List<LastEnvironmentConditionModel>>(DataModel.ConditionFactors.ToList()).Where(item => item.FactorValue != null).ToList();
            // Written before the service call, so the settings keep these values even if the
            // update below throws.
            Settings.LastEnvironmentConditions = JsonConvert.SerializeObject(currentEnvironmentConditionModels);

            #endregion

            var measurementService = DependencyResolver.Resolve<IMeasurementCommandService>();
            // ValidUom joins the units with "|": units A and B become "A|B", and an empty or null
            // list gives an empty string.
            var conditionModel = DataModel.ConditionFactors.Select(item =>
                new ConditionFactorDescriptor
                {
                    FactorId = item.FactorId,
                    FactorValue = item.FactorValue.Value,
                    FactorName = item.FactorName,
                    FactorUom = item.FactorUom,
                    ValidUom = item.ValidUoms?.Count > 0 ? string.Join("|", item.ValidUoms) : string.Empty,
                    ValidRangeMin = item.ValidRangeMin,
                    ValidRangeMax = item.ValidRangeMax,
                    LastModifiedOnUtc = item.LastModifiedOnUtc
                }
            ).ToList();

            // The save path is chosen by DataModel.Sandbox, not by the IsSandbox value used for
            // loading and reading.
            if (DataModel.Sandbox)
            {
                await measurementService.UpdateSandboxConditionAndRelatedAsync(DataModel.MeasurementConditionId, conditionModel);
            }
            else
            {
                // A missing MeasurementPointId is sent as 0.
                await measurementService.UpdateMeasurementConditionAndRelatedAsync(DataModel.MeasurementConditionId, DataModel.MeasurementPointId.GetValueOrDefault(), conditionModel);
            }

            #region Notify observers

            // The message key is the enum member name from ToString("G"), and the payload is the
            // batch type. Subscribers must listen with the same sender type, key and payload type.
            MessagingCenter.Send<BaseViewModel, MeasurementBatchType>(this, MessagingEnum.ConditionUpdated.ToString("G"), DataModel.BatchType);

            #endregion
            // Navigates back only after a successful save and broadcast.
            await this.NavigationService.GoToPreviousPageAsync();
        }

        private async Task ReadEnvironmentCommandAsync()
        {
            // The id falls back to 0 if the matching load did not set it.
            if (IsSandbox)
            {
                await UpdateSandBoxConditionAsync(ServiceOrderItemId, MeasurementBatchId.GetValueOrDefault(), BatchType, DataModel.EnvironmentId);
            }
            else
            {
                await UpdateMeasurementConditionAsync(ServiceOrderItemId, MeasurementConditionId.GetValueOrDefault(), DataModel.EnvironmentId);
            }

            // Recomputed after the re-read so the derived factors match whatever values it brought
            // in.
            this.CalculateZFactor();
            this.CalculateAirBuoyancy();
        }

        private async Task OverrideConditionsAsync()
        {
            // Returns silently for non-sandbox conditions, where MeasurementBatchId is never set,
            // or when no factor is flagged.
            if (!MeasurementBatchId.HasValue || !DataModel.AnyOverrideFlagEnabled)
            {
                return;
            }

            // Every factor is validated, including factors that are not flagged for override.
            if (DataModel.ConditionFactors.Any(item => !item.ValidateFactorValue()))
            {
                await this.NavigationService.AlertAsync(Resources.Sydabex_Environment_InputValues, "", "");
                return;
            }

            // Nothing is written until the user accepts the confirmation popup.
            var alertViewNavigationModel = new AlertViewNavigationModel()
            {
                Message = Resources.Sydabex_OverrideMeasurementConditionConfirmation,
                IsConfirmationAlert = true,
                // The confirmation is tapped after this command's scope has closed, so it opens its own.
                AcceptDelegate = async () => await ExecuteAsync(async () =>
                {
                    // Only factors that are still flagged when the user accepts are mapped. If
                    // none remain, nothing is sent or broadcast, but the page still goes back.
                    var factorDescriptors = DataModel.ConditionFactors
                        .Where(item => item.Overriden == true)
                        .Select(SydabexMapper.Map<ConditionFactorDescriptor>).ToArray();
                    if (factorDescriptors.Length > 0)
                    {
                        await this._model.OverrideConditionsAsync(MeasurementBatchId.Value, factorDescriptors);

                        #region Notify observers

                        MessagingCenter.Send<BaseViewModel, MeasurementBatchType>(this, MessagingEnum.ConditionUpdated.ToString("G"), DataModel.BatchType);

                        #endregion
                    }
                    
                    await this.NavigationService.GoToPreviousPageAsync();
                })
            };

            // Returns once the popup is pushed; the override itself runs later, from
            // AcceptDelegate.
            await this.NavigationService.PushPopupAsync<AlertViewModel>(alertViewNavigationModel);
        }

        #endregion
    }
}
