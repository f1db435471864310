/*
 * Lists the auxiliary measurement tools attached to one service order item for a single batch
 * type. The user can select tools one by one or all at once, delete the selected ones after a
 * confirmation, or add a tool through ToolsViewModel. The list and its selection flags live in
 * ReferenceStandardDataModel, and ReferenceStandardModel fetches and deletes. A ToolSelected
 * message carries a batch type, and only a matching one makes this page reload. CancelCommand
 * sends that same message with its own batch type before cleaning up and going back.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Mobile.Mvvm.Models.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements.Tools;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.NavigationServices;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements
{
    public class ReferenceStandardViewModel : BaseMeasurementsViewModel
    {
        private SydabexCommand _loadSensorAndToolsCommand;
        private SydabexCommand _addNewSensorCommand;
        private SydabexCommand _deleteAuxilityToolCommand;
        private SydabexCommand _cancelCommand;
        private Command<AuxilityToolDataModel> _updateReferenceStandardSelectedCommand;
        private SydabexCommand _selectAllReferenceStandardCommand;

        /// <summary>
        /// Holds the tool list, selection flags and batch type bound by the page; it is disposed in
        /// Cleanup.
        /// </summary>
        private ReferenceStandardDataModel _dataModel;
        /// <summary>
        /// Loads and deletes tools; Cleanup sets it to null.
        /// </summary>
        private ReferenceStandardModel _model;

        public DisplayAssetPriorityDataModel DisplayAssetPriorityModel { get; set; }

        public override void Cleanup()
        {
            base.Cleanup();

            // DataModel is disposed but the property keeps the instance, while _model is cleared
            // outright.
            DataModel?.Dispose();
            DisplayAssetPriorityModel = null;
            _model = null;
        }

        public ReferenceStandardDataModel DataModel
        {
            get { return _dataModel; }
            set
            {
                if (value == _dataModel)
                {
                    return;
                }

                _dataModel = value;
                OnPropertyChanged(nameof(DataModel));
            }
        }

        public ReferenceStandardViewModel()
        {
            DataModel = new ReferenceStandardDataModel();
            _model = new ReferenceStandardModel();
        }

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            var data = navigationData.GetDataOfType<ReferenceStandardNavigationModel>();

            this.ServiceOrderItemId = data.ServiceOrderItemId;
            CurrentMeasurementViewPage = data.MeasurementViewPage;
            // The batch type is set before loading, so the ToolSelected filter and
            // AddNewSensorCommand both use this page's batch type.
            DataModel.SetBatchType(CurrentMeasurementViewPage);

            SelectedBatchId = data.SelectedBatchId;
            DisplayAssetPriorityModel = data.DisplayAssetPriorityModel;

            await LoadSensorAndToolsCommandAsync();

            var infoViewNavigationModel = new OrderItemInfoViewNavigationModel
            {
                ServiceOrderItemId = ServiceOrderItemId,
                DisplayAssetPriorityModel = data.DisplayAssetPriorityModel,
            };

            OrderItemInfoViewModel = new OrderItemInfoViewModel();
            await OrderItemInfoViewModel.InitializeAsync(infoViewNavigationModel);

            await base.InitializeAsync(navigationData);
        }

        public override void Subscribe()
        {
            MessagingCenter.Subscribe<BaseViewModel, MeasurementBatchType>(this, MessagingEnum.ToolSelected.ToString("G"), async (sender, argument) =>
            {
                // A message whose batch type differs from DataModel.BatchType returns here, so
                // pages for different batch types do not reload each other.
                if (argument != DataModel.BatchType) return;
                await ExecuteAsync(LoadSensorAndToolsCommandAsync);
            });
        }

        public override void UnSubscribe()
        {
            MessagingCenter.Unsubscribe<BaseViewModel, MeasurementBatchType>(this, MessagingEnum.ToolSelected.ToString("G"));
        }

        public SydabexCommand LoadSensorAndToolsCommand => _loadSensorAndToolsCommand ?? (_loadSensorAndToolsCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(LoadSensorAndToolsCommandAsync);
        }));

        public SydabexCommand DeleteSelectedReferenceStandardCommand => _deleteAuxilityToolCommand ?? (_deleteAuxilityToolCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                // When no tool is selected, nothing happens and not even the confirmation is
                // shown.
                if (!DataModel.AnySelectedFlagEnabled) return;

                var navData = new AlertViewNavigationModel
                {
                    Message = Resources.Sydabex_Environment_DeleteToolsConfirmation,
                    IsConfirmationAlert = true,
                    // The confirmation is tapped after this command's scope has closed, so it opens its own.
                    AcceptDelegate = async () => await ExecuteAsync(async () =>
                    {
                        // Ids are read when the user confirms, and the same list drives both the
                        // stored delete and the local removal below.
                        var toolIds = DataModel.GetSelectedToolIds();
                        await _model.DeleteSelectedReferenceStandardsAsync(toolIds, ServiceOrderItemId);

                        // The list is copied first, because removing from AuxiliaryTools while
                        // enumerating it would throw. Tools are removed locally instead of being
                        // reloaded: with tools 4, 5 and 7 and selected ids 4 and 7, only tool 5
                        // remains.
                        foreach (var tool in DataModel.AuxiliaryTools.ToList())
                        {
                            if (toolIds.ToList().Contains(tool.MeasurementToolId))
                            {
                                DataModel.AuxiliaryTools.Remove(tool);
                            }
                        }

                        // Select-all is unchecked, and the any-selected flag is recomputed from
                        // the tools that remain.
                        DataModel.SelectAllFlagChecked = false;
                        DataModel.CalculateAnySelectedFlagEnabled();
                    })
                };

                await NavigationService.PushPopupAsync<AlertViewModel>(navData);
            });
        }));

        public SydabexCommand AddNewSensorCommand => _addNewSensorCommand ?? (_addNewSensorCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                // No measurement point, tool type or tool is passed; ToolsViewModel receives only
                // the item id, this page's batch type and the auxiliary tool kind.
                var navData = new ToolsViewNavigationModel
                {
                    ServiceOrderItemId = ServiceOrderItemId,
                    MeasurementPointViewModel = null,
                    ToolTypeId = null,
                    MeasurementToolId = null,
                    BatchType = DataModel.BatchType,
                    MeasurementToolType = MeasurementToolType.Auxiliary
                };

                await NavigationService.NavigateToAsync<ToolsViewModel>(navData);
            });
        }));

        public SydabexCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new SydabexCommand(async () =>
        {
            // Sending ToolSelected with this page's batch type makes any subscribed page with the
            // same batch type reload before this one is cleaned up and left.
            MessagingCenter.Send<BaseViewModel, MeasurementBatchType>(this, MessagingEnum.ToolSelected.ToString("G"), DataModel.BatchType);
            // Cleanup runs before navigation, so DataModel is already disposed when the previous
            // page is shown.
            Cleanup();

            await NavigationService.GoToPreviousPageAsync();
        }));

        /// <summary>
        /// There is no can-execute check, so tapping a tool toggles its flag even while the page is
        /// busy.
        /// </summary>
        public Command<AuxilityToolDataModel> UpdateReferenceStandardSelectedCommand => _updateReferenceStandardSelectedCommand ?? (_updateReferenceStandardSelectedCommand = new Command<AuxilityToolDataModel>(UpdateReferenceStandardSelectedFlag));

        /// <summary>
        /// Always executable.
        /// </summary>
        public SydabexCommand SelectAllReferenceStandardCommand => _selectAllReferenceStandardCommand ?? (_selectAllReferenceStandardCommand = new SydabexCommand(UpdateAllReferenceStandardSelectedFlag, () => true));

        private async Task LoadSensorAndToolsCommandAsync()
        {
            // The list is replaced wholesale with the model's result for the current item id.
            DataModel.AuxiliaryTools = await _model.GetAuxilityToolDataModelAsync(ServiceOrderItemId);
        }

        private void UpdateReferenceStandardSelectedFlag(AuxilityToolDataModel referenceStandard)
        {
            // Toggle: a selected tool becomes unselected and the reverse; the aggregate flag is
            // then recomputed so it matches the new state.
            referenceStandard.IsSelected = !referenceStandard.IsSelected;
            DataModel.CalculateAnySelectedFlagEnabled();
        }

        private void UpdateAllReferenceStandardSelectedFlag()
        {
            // Delegates the bulk change to DataModel, then recomputes the aggregate flag the same
            // way the single toggle does.
            DataModel.SetAllReferenceStandardSelectedFlag();
            DataModel.CalculateAnySelectedFlagEnabled();
        }
    }
}
