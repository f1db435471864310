/*
 * Drives the screen where a measurement batch's specification is edited, checked and saved.
 * InitializeAsync reads the batch and order item ids from navigation data, then
 * InitSpecificationsFormAsync loads the tool parameters, the batch and its measurement sets into
 * DataModel. The user edits the sets through commands; a submit validates every point, writes the
 * batch through IMeasurementCommandService, broadcasts SpecificationUpdated and returns to the As
 * Found or As Left form. MeasurementBatchId, _parameters and the two data models are shared by
 * these steps, and parameters must be loaded before sets are composed. A StandardSelected message
 * reloads the whole form from storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Mobile.Mvvm.Models.Measurements.Specifications;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.Mvvm.ViewModels.Specifications;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.Standards.Interfaces;
using Xamarin.Forms;
using Resources = Sydabex.Localization.Properties.Resources;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements.Specifications
{
    public class SpecificationFormViewModel : BaseMeasurementsViewModel
    {
        #region fields

        private SydabexCommand _editModeCommand;
        private SydabexCommand _loadMeasurementPointSpecificationCommand;
        private SydabexCommand _specificationsListCommand;
        private SydabexCommand _submitSpecificationCommand;
        private SydabexCommand _showDeleteBatchPopupCommand;
        private SydabexCommand _cancelSubmitSpecificationCommand;
        private SydabexCommand _showStandardGroupNamesCommand;
        private SydabexCommand _saveAndDeleteEmptyCommand;
        private MeasurementBatchDataModel _measurementBatchDataModel;
        private SpecificationFormViewDataModel _dataModel;
        /// <summary>
        /// Filled by LoadParametersAsync and filtered per tool type in ComposeMeasurementSetsAsync;
        /// it is null until loaded and again after Cleanup, and LINQ's Where on a null source
        /// throws, so sets can only be composed after the parameters are loaded.
        /// </summary>
        private List<Data.Views.Tools.ParameterView> _parameters;

        #endregion

        #region props

        /// <summary>
        /// Set once from navigation data in InitializeAsync and reused for every reload, the delete
        /// popup and every return navigation, while UpsertMeasurementPointAsync takes the batch id
        /// from MeasurementBatchDataModel.Id instead.
        /// </summary>
        private int MeasurementBatchId { get; set; }

        public SpecificationFormModel Model { get; }

        /// <summary>
        /// Disposes the three models and drops the parameter list after the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            MeasurementBatchDataModel?.Dispose();
            DataModel?.Dispose();
            Model?.Dispose();
            _parameters = null;
        }

        #endregion

        #region public properties

        public SpecificationFormViewDataModel DataModel
        {
            get { return _dataModel; }
            // Assigning the instance already held returns early, so bindings get no
            // PropertyChanged for it.
            private set
            {
                if (value == _dataModel)
                {
                    return;
                }

                _dataModel = value;
                OnPropertyChanged(nameof(DataModel));
            }
        }

        public MeasurementBatchDataModel MeasurementBatchDataModel
        {
            get => _measurementBatchDataModel;
            // Same reference check as DataModel; InitMeasurementBatchDataModel replaces this
            // instance on every load, and that replacement is what raises the change.
            private set
            {
                if (value == _measurementBatchDataModel)
                {
                    return;
                }

                _measurementBatchDataModel = value;
                OnPropertyChanged(nameof(MeasurementBatchDataModel));
            }
        }

        #endregion

        #region ctor

        /// <summary>
        /// Empty models are created up front so bindings have targets before InitializeAsync has
        /// loaded anything.
        /// </summary>
        public SpecificationFormViewModel()
        {
            Model = new SpecificationFormModel();
            DataModel = new SpecificationFormViewDataModel();
            MeasurementBatchDataModel = new MeasurementBatchDataModel();
        }

        #endregion

        /// <summary>
        /// Initializes a ViewModel with parameter
        /// </summary>
        /// <returns>task</returns>
        public override async Task InitializeAsync(INavigationData navigationData)
        {
            // The order matters: ids and page are set first because InitSpecificationsFormAsync
            // and every later command read them, and OrderItemInfoViewModel must exist before any
            // command reads its DisplayAssetPriorityModel.
            var data = navigationData.GetDataOfType<SpecificationFormViewNavigationModel>();

            MeasurementBatchId = data.MeasurementBatchId;
            ServiceOrderItemId = data.ServiceOrderItemId;
            // Only AsFound maps to the As Found page; every other batch type, AsLeft included,
            // selects the As Left page, and submit later picks its target form from this value.
            CurrentMeasurementViewPage = data.BatchType == MeasurementBatchType.AsFound
                ? MeasurementViewPage.AsFound
                : MeasurementViewPage.AsLeft;

            await ExecuteAsync(InitSpecificationsFormAsync);
            var orderItemInfoModel = new OrderItemInfoViewNavigationModel()
            {
                ServiceOrderItemId = ServiceOrderItemId,
                DisplayAssetPriorityModel = data.DisplayAssetPriorityModel,
            };
            OrderItemInfoViewModel = new OrderItemInfoViewModel();
            await OrderItemInfoViewModel.InitializeAsync(orderItemInfoModel);

            await base.InitializeAsync(navigationData);
        }

        #region commands

        /// <summary>
        /// SubmitSpecification command
        /// </summary>
        public SydabexCommand SubmitSpecificationCommand => _submitSpecificationCommand ?? (_submitSpecificationCommand =
            new SydabexCommand(async () => await ExecuteAsync(SubmitSpecificationAsync)));

        public SydabexCommand CancelSubmitSpecificationCommand
        {
            get
            {
                // Leaves without saving anything, returning to the form that matches the loaded
                // batch's type, and passes the batch id both as the batch and as the selected
                // batch.
                return _cancelSubmitSpecificationCommand ?? (_cancelSubmitSpecificationCommand = new SydabexCommand(
                    async () => await ExecuteAsync(async () =>
                    {
                        var navigationModel = new MeasurementFormViewNavigationModel()
                        {
                            ServiceOrderItemId = ServiceOrderItemId,
                            MeasurementBatchId = MeasurementBatchId,
                            MeasurementBatchType = MeasurementBatchDataModel.BatchType,
                            SelectedBatchId = MeasurementBatchId,
                            DisplayAssetPriorityModel = OrderItemInfoViewModel.DisplayAssetPriorityModel,
                        };

                        if (MeasurementBatchDataModel.BatchType == MeasurementBatchType.AsFound)
                        {
                            await NavigationService.NavigateWithoutHistoryAsync<AsFoundFormViewModel>(navigationModel,
                                true, true);
                        }
                        else
                        {
                            await NavigationService.NavigateWithoutHistoryAsync<AsLeftFormViewModel>(navigationModel,
                                true, true);
                        }
                    })));
            }
        }

        /// <summary>
        /// LoadMeasurementPointSpecification command
        /// </summary>
        public SydabexCommand LoadMeasurementPointSpecificationCommand => _loadMeasurementPointSpecificationCommand ?? (
            _loadMeasurementPointSpecificationCommand =
                new SydabexCommand(async () =>
                    await ExecuteAsync(InitSpecificationsFormAsync)));

        /// <summary>
        /// SpecificationsList command
        /// </summary>
        public SydabexCommand SpecificationsListCommand => _specificationsListCommand ?? (_specificationsListCommand =
            new SydabexCommand(async () => await ExecuteAsync(SpecificationsListAsync, false,
                false)));

        /// <summary>
        /// Either offers to delete the batch when nothing in it holds data, or strips empty points
        /// and sets and then submits; see SaveAndDeleteEmptyAsync.
        /// </summary>
        public SydabexCommand SaveAndDeleteEmptyCommand => _saveAndDeleteEmptyCommand ?? (_saveAndDeleteEmptyCommand =
            new SydabexCommand(async () => await ExecuteAsync(SaveAndDeleteEmptyAsync)));

        /// <summary>
        /// Edit mode command
        /// </summary>
        public SydabexCommand EditModeCommand => _editModeCommand ?? (_editModeCommand = new SydabexCommand(() =>
        {
            // Only flips the flag; every load through InitMeasurementBatchDataModel resets it to
            // false.
            DataModel.IsEditModeEnabled = !DataModel.IsEditModeEnabled;
        }));

        /// <summary>
        /// ShowDeleteBatchPopup command
        /// </summary>
        public SydabexCommand ShowDeleteBatchPopupCommand => _showDeleteBatchPopupCommand ?? (_showDeleteBatchPopupCommand =
            new SydabexCommand(async () => await ExecuteAsync(async () => { await ShowDeleteBatchPopupAsync(); }, false,
               false)));

        public SydabexCommand ShowStandardGroupNamesCommand
        {
            get
            {
                return _showStandardGroupNamesCommand ?? (_showStandardGroupNamesCommand = new SydabexCommand(async () =>
                    await ExecuteAsync(async () =>
                    {
                        // The standard group names are fetched anew on each tap and shown as an
                        // action sheet with no title and a cancel button.
                        var service = DependencyResolver.Resolve<IStandardGroupService>();
                        var standardGroupNameViews = await service.GetStandardGroupNameViewAsync();

                        var standardGroupNames = standardGroupNameViews
                            .Select(item => item.StandardGroupName)
                            .ToArray();

                        string result = await NavigationService.DisplayActionSheet(null, Resources.Common_Cancel, null,
                            standardGroupNames);

                        // The choice is compared with the localized cancel text, so tapping cancel
                        // leaves StandardGroup unchanged and any other returned value is stored as
                        // the new group.
                        if (result != Resources.Common_Cancel)
                        {
                            MeasurementBatchDataModel.StandardGroup = result;
                        }
                    })));
            }
        }
        #endregion

        /// <summary>
        /// Parameters come first because ComposeMeasurementSetsAsync filters them by tool type; the
        /// batch is loaded before the sets, which are then rebuilt from storage, so any unsaved
        /// edits in DataModel are replaced.
        /// </summary>
        private async Task InitSpecificationsFormAsync()
        {
            await LoadParametersAsync();
            await InitMeasurementBatchDataModel(MeasurementBatchId);
            await InitializeMeasurementSetsDisplayAsync(MeasurementBatchId);
        }

        private async Task LoadParametersAsync()
        {
            _parameters = await Model.GetParametersAsync();
        }

        private async Task InitMeasurementBatchDataModel(int measurementBatchId)
        {
            var result = await Model.GetMeasurementBatchViewAsync(measurementBatchId);
            // The stored batch view is mapped into a fresh data model, Init is run on it, the
            // delete button title is chosen from the stored batch type, and edit mode is switched
            // off.
            MeasurementBatchDataModel = SydabexMapper.ToModel<MeasurementBatchDataModel>(result);
            MeasurementBatchDataModel.Init();

            DataModel.InitDeleteBatchButtonTitle(result.BatchType);

            DataModel.IsEditModeEnabled = false;
        }

        private async Task InitializeMeasurementSetsDisplayAsync(int measurementBatchId)
        {
            // Stored sets are turned into set view models and handed to DataModel, which replaces
            // what is displayed.
            var measurementSetViews = await Model.GetMeasurementSetViewsAsync(measurementBatchId);
            var resultMeasurementSetViewModels = await ComposeMeasurementSetsAsync(measurementSetViews);

            DataModel.UpdateSetSpecificationsDisplay(resultMeasurementSetViewModels);
        }

        private async Task<List<SpecificationMeasurementSetViewModel>> ComposeMeasurementSetsAsync(
            ICollection<MeasurementSetView> measurementSetViews)
        {
            var specificationMeasurementSetViewModels = new List<SpecificationMeasurementSetViewModel>();

            // A null or empty collection yields an empty list, so the display is cleared rather
            // than left with stale sets.
            if (measurementSetViews == null || !measurementSetViews.Any())
            {
                return specificationMeasurementSetViewModels;
            }

            // Distinct (ToolTypeId, MeasurementName) pairs become one set each. For example views
            // (T1,"A"), (T1,"A"), (T2,"A") give the keys (T1,"A") and (T2,"A"), so two view models
            // are built and the second T1/"A" view is ignored, because only the first view
            // matching a key is used.
            var measurementSetViewKeys = measurementSetViews.GroupBy(mPoints => new
                {
                    mPoints.ToolTypeId,
                    mPoints.MeasurementName,
                })
                .Select(item => (item.Key.ToolTypeId, item.Key.MeasurementName))
                .ToList();

            foreach (var view in measurementSetViewKeys)
            {
                var measurementSet = measurementSetViews
                    .Where(item => item.ToolTypeId == view.ToolTypeId)
                    .FirstOrDefault(item => item.MeasurementName == view.MeasurementName);

                if (measurementSet != null)
                {
                    // Each set receives only the parameters of its own tool type, the points,
                    // colour, id and rounding settings of the matching stored view, and this view
                    // model itself.
                    var communViewModel = await SpecificationMeasurementSetViewModel.CreateAsync(
                        _parameters
                            .Where(item => item.ToolTypeId == view.ToolTypeId)
                            .ToArray(),
                        measurementSet.MeasurementPoints,
                        this,
                        view.MeasurementName,
                        measurementSet.Color,
                        measurementSet.MeasurementSetId,
                        view.ToolTypeId,
                        measurementSet.DecimalPlacesLogic,
                        measurementSet.DecimalPlaces,
                        measurementSet.DefaultParameterId,
                        measurementSet.SignificantFigures);

                    specificationMeasurementSetViewModels.Add(communViewModel);
                }
            }

            return specificationMeasurementSetViewModels;
        }

        /// <summary>
        /// Walks sets in display order and points within each set, returning the first point's
        /// failure, so only one message is reported; with no sets or all points valid it returns
        /// true and a null message.
        /// </summary>
        private (bool, string) ValidateSpecificationData()
        {
            foreach (var measurementSetViewModel in DataModel.MeasurementSets)
            {
                foreach (var measurementPointViewModel in measurementSetViewModel.DataModel.MeasurementPoints)
                {
                    var (isValid, errorMessage) = measurementPointViewModel.IsValid();
                    if (isValid != true)
                    {
                        return (isValid, errorMessage);
                    }
                }
            }

            return (true, default);
        }

        /// <summary>
        /// Takes a set out of the displayed collection and then asks DataModel to refresh the
        /// specifications display.
        /// </summary>
        public void RemoveMeasurementSet(SpecificationMeasurementSetViewModel mSet)
        {
            DataModel.MeasurementSets.Remove(mSet);

            DataModel.RefreshSpecificationsDisplayAsync();
        }

        private async Task ShowDeleteBatchPopupAsync()
        {
            // The batch type comes from the loaded batch model, not from
            // CurrentMeasurementViewPage.
            var navigationData = new DeleteBatchPopupViewNavigationModel()
            {
                ServiceOrderItemId = ServiceOrderItemId,
                MeasurementBatchId = MeasurementBatchId,
                BatchType = _measurementBatchDataModel.BatchType,
            };
            await NavigationService.PushPopupAsync<DeleteBatchPopupViewModel>(navigationData, true);
        }

        /// <summary>
        /// Collects every set's points into one descriptor that also carries the standard fields
        /// and per set rounding settings, sends it with ChangeMeasurementFormAsync, then
        /// pre-selects tool ranges for existing points.
        /// </summary>
        private async Task UpsertMeasurementPointAsync()
        {
            var descriptor = new UpsertMeasurementPointDescriptor
            {
                StandardTitle = MeasurementBatchDataModel.StandardTitle,
                StandardSubtitle = MeasurementBatchDataModel.StandardSubtitle,
                StandardGroup = MeasurementBatchDataModel.StandardGroup,
                MeasurementBatchId = MeasurementBatchDataModel.Id,
                StandardId = MeasurementBatchDataModel.StandardId.GetValueOrDefault(),
                ServiceOrderItemId = ServiceOrderItemId,
            };

            var measurementPointList = new List<MeasurementPointView>();
            var allNewMeasurementPoints = new List<MeasurementPointView>();
            var measurementSetsDescriptor = new List<MeasurementSetDescriptor>();

            foreach (var set in DataModel.MeasurementSets)
            {
                var psMeasurementPoints = set.DataModel.MeasurementPoints
                    .Select(SydabexMapper.Map<MeasurementPointView>)
                    .ToList();

                // Points whose MeasurementPointId is 0 are treated as new and sent separately in
                // NewMeasurementPoints.
                allNewMeasurementPoints.AddRange(psMeasurementPoints.Where(item => item.MeasurementPointId == 0));

                // Except removes every point already in the new list and also drops duplicates by
                // equality; for points with ids 0, 5 and 7, the id 0 point goes to the new list
                // and 5 and 7 to the existing list.
                measurementPointList.AddRange(psMeasurementPoints.Except(allNewMeasurementPoints).ToList());

                measurementSetsDescriptor.Add(new MeasurementSetDescriptor
                {
                    MeasurementSetId = set.MeasurementSetId,
                    DecimalPlaces = set.DataModel.MeasurementDecimalPlaces,
                    SignificantFigures = set.DataModel.SignificantFigures
                });
            }

            descriptor.MeasurementPoints = measurementPointList;
            descriptor.MeasurementSets = measurementSetsDescriptor;
            descriptor.NewMeasurementPoints = allNewMeasurementPoints;

            var measurementCommandService = DependencyResolver.Resolve<IMeasurementCommandService>();
            await measurementCommandService.ChangeMeasurementFormAsync(descriptor);

            // Only existing points that have tool ranges available but no range selected are
            // pre-selected, for the main tool and then the backup tool; new points are not in this
            // list, so they get no pre-selection here.
            var measurementPointIds = measurementPointList
                .Where(item => item.IsToolRangesAvailable && !item.ToolRangeSelected)
                .Select(item => item.MeasurementPointId)
                .ToArray();

            await measurementCommandService.PreSelectToolRangeToMeasurementPointsAsync(MeasurementToolType.Main,
                measurementPointIds);

            await measurementCommandService.PreSelectToolRangeToMeasurementPointsAsync(MeasurementToolType.Backup,
                measurementPointIds);
        }

        private async Task SubmitSpecificationAsync()
        {
            // On the first invalid point the user sees its message and nothing is saved or
            // broadcast.
            var (isValid, errorMessage) = ValidateSpecificationData();
            if (isValid != true)
            {
                await NavigationService.AlertAsync(errorMessage);
                return;
            }

            await UpsertMeasurementPointAsync();

            // After saving, listeners are told the specification changed, with the batch type as
            // payload; the message name is the enum member's name produced by the "G" format.
            MessagingCenter.Send<BaseViewModel, MeasurementBatchType>(this,
                MessagingEnum.SpecificationUpdated.ToString("G"),
                _measurementBatchDataModel.BatchType);

            // The target form follows CurrentMeasurementViewPage set in InitializeAsync, and its
            // batch type is set to match that page.
            if (CurrentMeasurementViewPage == MeasurementViewPage.AsFound)
            {
                await NavigationService.NavigateWithoutHistoryAsync<AsFoundFormViewModel>(
                    new MeasurementFormViewNavigationModel()
                    {
                        MeasurementBatchType = MeasurementBatchType.AsFound,
                        MeasurementBatchId = MeasurementBatchId,
                        ServiceOrderItemId = ServiceOrderItemId,
                        SelectedBatchId = MeasurementBatchId,
                        DisplayAssetPriorityModel = OrderItemInfoViewModel.DisplayAssetPriorityModel,
                    },
                    true, true);
            }
            else
            {
                await NavigationService.NavigateWithoutHistoryAsync<AsLeftFormViewModel>(
                    new MeasurementFormViewNavigationModel()
                    {
                        MeasurementBatchType = MeasurementBatchType.AsLeft,
                        MeasurementBatchId = MeasurementBatchId,
                        ServiceOrderItemId = ServiceOrderItemId,
                        SelectedBatchId = MeasurementBatchId,
                        DisplayAssetPriorityModel = OrderItemInfoViewModel.DisplayAssetPriorityModel,
                    },
                    true, true);
            }
        }

        private async Task SaveAndDeleteEmptyAsync()
        {
            // A batch whose sets hold no point with a measurement or a nominal, including one with
            // no sets at all, goes to the delete popup instead of being saved.
            if (IsSpecificationEmpty())
            {
                await ShowDeleteBatchPopupAsync();
            }
            else
            {
                // Empty points and sets are removed first, so validation and saving only see
                // points with data.
                RemoveEmptyMeasurementPoints();
                await SubmitSpecificationAsync();
            }
        }

        private bool IsSpecificationEmpty()
        {
            foreach (var specificationMeasurementSetViewModel in DataModel.MeasurementSets.ToList())
            {
                if (specificationMeasurementSetViewModel.DataModel.MeasurementPoints.Any(item =>
                    item.HasMeasurement || item.Nominal.HasValue))
                {
                    return false;
                }
            }

            return true;
        }

        private void RemoveEmptyMeasurementPoints()
        {
            // Iterates over a copy because sets are removed from the collection inside the loop,
            // which would break enumeration of the live collection.
            foreach (var mSet in DataModel.MeasurementSets.ToList())
            {
                // A set counts as empty when no point has a measurement and none has a nominal;
                // All returns true for a set with no points, so such a set is removed too.
                if (mSet.DataModel.MeasurementPoints.All(item => item.HasMeasurement != true && item.Nominal == null))
                {
                    DataModel.MeasurementSets.Remove(mSet);
                }
                else
                {
                    // Copied for the same reason: points are removed from the set while looping.
                    foreach (var mPoint in mSet.DataModel.MeasurementPoints.ToList())
                    {
                        if (mPoint.HasMeasurement != true && mPoint.Nominal == null)
                        {
                            mSet.DataModel.RemoveMeasurementPoint(mPoint);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the specifications list with history, passing the current page, the selected batch
        /// and the current standard group, so the list opens in the same context.
        /// </summary>
        private async Task SpecificationsListAsync()
        {
            var specificationsListModel = new SpecificationsListViewNavigationModel()
            {
                ServiceOrderItemId = ServiceOrderItemId,
                MeasurementBatchId = MeasurementBatchId,
                DisplayAssetPriorityModel = OrderItemInfoViewModel.DisplayAssetPriorityModel,
                MeasurementViewPage = CurrentMeasurementViewPage,
                SelectedBatchId = SelectedBatchId,
                StandardGroup = MeasurementBatchDataModel.StandardGroup,
            };
            await NavigationService.NavigateToAsync<SpecificationsListViewModel>(specificationsListModel, true, true);
        }

        public override void Subscribe()
        {
            // When a standard is selected elsewhere, the form is reloaded from storage and then
            // the received text, if not blank, is shown as an alert.
            MessagingCenter.Subscribe<BaseViewModel, string>(this, MessagingEnum.StandardSelected.ToString("G"),
                async (sender, errorMessage) =>
                {
                    await ExecuteAsync(InitSpecificationsFormAsync);
                    if (!string.IsNullOrWhiteSpace(errorMessage))
                    {
                        await NavigationService.AlertAsync(errorMessage);
                    }
                });

            base.Subscribe();
        }

        public override void UnSubscribe()
        {
            // Uses the same sender type, payload type and message name as Subscribe, which
            // removing that subscription needs.
            MessagingCenter.Unsubscribe<BaseViewModel, string>(this, MessagingEnum.StandardSelected.ToString("G"));

            base.UnSubscribe();
        }
    }
}
