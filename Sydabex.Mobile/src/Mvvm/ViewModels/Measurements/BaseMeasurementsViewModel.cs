/*
 * Base view model for the measurement screens of one service order item. On initialization it
 * reads the item id from navigation data, loads the item's work-status lock, a combined checklist
 * result and the measurement batches, then marks one batch as selected. Its commands leave for
 * sibling pages or open a batch's form, each wrapped in ExecuteAsync. Most of them first clear the
 * batch selection. Messaging subscriptions react to service-level and work-status updates,
 * UnSubscribe removes the same two keys, and Cleanup disposes the batch models and the order item
 * info view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Enums;
using Xamarin.Forms;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.Mvvm.ViewModels.Orders;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.BugReport.Interfaces;
using Sydabex.Services.Services.Measurements.Interfaces;
using Sydabex.Services.Services.Orders.Interfaces;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements
{
    /// <summary>
    /// ViewModel for common store
    /// </summary>
    [SuppressMessage("Major Code Smell", "S110:Inheritance tree of classes should not be too deep", Justification = "<Pending>")]
    public class BaseMeasurementsViewModel : BaseViewModel
    {
        #region Private fields

        /// <summary>
        /// Id of the service order item being worked on; stays 0 when the navigation data carried
        /// none, in which case Init loads nothing.
        /// </summary>
        private int _serviceOrderItemId;
        private SydabexCommand _gotoOrderItemsCommand;
        private Command<MeasurementBatchDataModel> _gotoBatchCommand;
        private SydabexCommand _gotoChecklistCommand;
        private SydabexCommand _gotoPartsLaborCommand;
        private SydabexCommand _gotoLabelsCommand;
        private SydabexCommand _gotoChargesCommand;
        private SydabexCommand _gotoOrdersCommand;
        /// <summary>
        /// The enum's default value is treated by the ServiceLevelUpdated handler as the state in
        /// which no checklist refresh is done.
        /// </summary>
        private MeasurementViewPage _currentMeasurementViewPage;
        private bool _isWorkStatusLocked;
        /// <summary>
        /// Null until Init maps the batches; SetSelectedBatchViews and Cleanup both tolerate the
        /// null case.
        /// </summary>
        private ObservableCollection<MeasurementBatchDataModel> _batchViews;
        /// <summary>
        /// Kept in step with the IsSelected flags of the batch models by SetSelectedBatchViews.
        /// </summary>
        private int? _selectedBatchId;
        private OrderItemInfoViewModel _orderItemInfoViewModel;
        private ChecklistResultStatus _checklistResultStatus;
        private SydabexCommand _contactSupportCommand;

        #endregion

        #region Public properties


        /// <summary>
        /// Cleanup the viewmodel
        /// </summary>
        public override void Cleanup()
        {
            // Base cleanup runs first, then the models this class holds are released.
            base.Cleanup();

            // Coalescing to an empty sequence lets Cleanup run even when Init returned before
            // BatchViews was assigned.
            foreach (var batchView in BatchViews ?? Enumerable.Empty<MeasurementBatchDataModel>())
            {
                // Null entries in the collection are skipped rather than throwing.
                batchView?.Dispose();
            }
            
            OrderItemInfoViewModel?.Cleanup();
        }

        /// <summary>
        /// Page type
        /// </summary>
        public MeasurementViewPage CurrentMeasurementViewPage
        {
            get => _currentMeasurementViewPage;
            set
            {
                // Equal values return early so bindings get no redundant PropertyChanged; every
                // property setter below follows this pattern.
                if (value == _currentMeasurementViewPage)
                {
                    return;
                }

                _currentMeasurementViewPage = value;
                OnPropertyChanged(nameof(CurrentMeasurementViewPage));
            }
        }

        /// <summary>
        /// Batch views from the db
        /// </summary>
        public ObservableCollection<MeasurementBatchDataModel> BatchViews
        {
            get => _batchViews;
            set
            {
                // This is a reference comparison: assigning a different collection raises the
                // change even if the items match, while adding to the current collection raises
                // only the collection's own events.
                if (value == _batchViews)
                {
                    return;
                }

                _batchViews = value;
                OnPropertyChanged(nameof(BatchViews));
            }
        }

        /// <summary>
        /// Order item info view model
        /// </summary>
        public OrderItemInfoViewModel OrderItemInfoViewModel
        {
            get => _orderItemInfoViewModel;
            set
            {
                if (value == _orderItemInfoViewModel)
                {
                    return;
                }

                _orderItemInfoViewModel = value;
                OnPropertyChanged(nameof(OrderItemInfoViewModel));
            }
        }

        /// <summary>
        /// Initializes the view model
        /// </summary>
        /// <param name="navigationData">Navigation data is used to initialize the view</param>
        public override async Task InitializeAsync(INavigationData navigationData)
        {
            //Execute as normal action not as initialization because of one drive permissions
            await ExecuteAsync(() => Init(navigationData), false, false);

            //Do not forget this
            await base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Service order item id
        /// </summary>
        public int ServiceOrderItemId
        {
            get => _serviceOrderItemId;
            set
            {
                if (value == _serviceOrderItemId)
                {
                    return;
                }

                _serviceOrderItemId = value;
                OnPropertyChanged(nameof(ServiceOrderItemId));
            }
        }

        /// <summary>
        /// Selected batch id. If exists this is the batch we are in
        /// </summary>
        public int? SelectedBatchId
        {
            get => _selectedBatchId;
            set
            {
                // Nullable comparison: null to null counts as equal and returns early, but null to
                // 3 or 3 to 4 raises the change.
                if (value == _selectedBatchId)
                {
                    return;
                }

                _selectedBatchId = value;
                OnPropertyChanged(nameof(SelectedBatchId));
            }
        }

        /// <summary>
        /// Flag for a locked work status
        /// </summary>
        public bool IsWorkStatusLocked
        {
            get => _isWorkStatusLocked;
            set
            {
                if (value == _isWorkStatusLocked)
                {
                    return;
                }

                _isWorkStatusLocked = value;
                OnPropertyChanged(nameof(IsWorkStatusLocked));
            }
        }

        /// <summary>
        /// Check list result status
        /// </summary>
        public ChecklistResultStatus ChecklistResultStatus
        {
            get => _checklistResultStatus;
            set
            {
                if (value == _checklistResultStatus)
                {
                    return;
                }

                _checklistResultStatus = value;
                OnPropertyChanged(nameof(ChecklistResultStatus));
            }
        }

        /// <summary>
        /// Goto orders page
        /// </summary>
        public SydabexCommand GotoOrdersCommand =>
            _gotoOrdersCommand ?? (_gotoOrdersCommand = new SydabexCommand(async () =>
            {
                // Goes through NavigateWithoutHistoryAsync like the sibling-page commands, unlike
                // the batch command, which uses NavigateToAsync.
                await ExecuteAsync(async () =>
                {
                    await NavigationService.NavigateWithoutHistoryAsync<OrdersListViewModel>();
                });
            }));


        /// <summary>
        /// Goto order item page
        /// </summary>
        public SydabexCommand GotoOrderItemsCommand =>
           _gotoOrderItemsCommand ?? (_gotoOrderItemsCommand = new SydabexCommand(async () =>
           {
               await ExecuteAsync(async () =>
               {
                   // The service is resolved on each run rather than held in a field.
                   var orderItemService = DependencyResolver.Resolve<IOrderItemService>();
                   // The order items list is keyed by the parent service order, so its id is
                   // looked up from the current item id first.
                   var serviceOrderId = await orderItemService.GetServiceOrderIdAsync(ServiceOrderItemId);
                   var navigationData = new OrderItemsListViewNavigationData()
                   { ServiceOrderId = serviceOrderId };

                   await NavigationService.NavigateWithoutHistoryAsync<OrderItemsListViewModel>(navigationData);
               });
           }));

        /// <summary>
        /// Goto checklist page
        /// </summary>
        public SydabexCommand GotoChecklistCommand =>
            _gotoChecklistCommand ?? (_gotoChecklistCommand = new SydabexCommand(async () =>
           {
               await ExecuteAsync(async () =>
                {
                    // Without the info view model there is no DisplayAssetPriorityModel to pass
                    // on, so the command silently does nothing; the other page commands use the
                    // same guard.
                    if (OrderItemInfoViewModel == null)
                    {
                        return;
                    }

                    var navigationData = new ChecklistViewNavigationModel
                    {
                        ServiceOrderItemId = ServiceOrderItemId,
                        DisplayAssetPriorityModel = OrderItemInfoViewModel.DisplayAssetPriorityModel
                    };
                   // Selection is cleared before leaving so no batch stays highlighted on the next
                   // page.
                   SetSelectedBatchViews(null);

                   await NavigationService.NavigateWithoutHistoryAsync<ChecklistViewModel>(navigationData);
               });
           }));

        /// <summary>
        /// Goto batch page
        /// </summary>
        public Command<MeasurementBatchDataModel> GotoBatchCommand =>
            _gotoBatchCommand ?? (_gotoBatchCommand = new Command<MeasurementBatchDataModel>(async batchView =>
           {
               // The command parameter is the tapped batch model; its id fills both
               // MeasurementBatchId and SelectedBatchId in the navigation model.
               await ExecuteAsync(async () =>
                {
                    if (OrderItemInfoViewModel == null)
                    {
                        return;
                    }

                    // The tapped batch is marked selected before navigation starts, so the list
                    // shows it highlighted.
                    SetSelectedBatchViews(batchView.MeasurementBatchId);

                    var navigationData = new MeasurementFormViewNavigationModel
                    {
                        ServiceOrderItemId = ServiceOrderItemId,
                        MeasurementBatchType = batchView.BatchType,
                        MeasurementBatchId = batchView.MeasurementBatchId,
                        SelectedBatchId = batchView.MeasurementBatchId,
                        DisplayAssetPriorityModel = OrderItemInfoViewModel.DisplayAssetPriorityModel
                    };

                    // AsFound batches open AsFoundFormViewModel and AsLeft batches open
                    // AsLeftFormViewModel; any other batch type navigates nowhere, although the
                    // selection has already been changed.
                    switch (navigationData.MeasurementBatchType)
                    {
                        case MeasurementBatchType.AsFound:
                            await NavigationService.NavigateToAsync<AsFoundFormViewModel>(navigationData, true, false);
                            break;

                        case MeasurementBatchType.AsLeft:
                            await NavigationService.NavigateToAsync<AsLeftFormViewModel>(navigationData, true, false);
                            break;
                    }
                });
           }));

        /// <summary>
        /// Goto parts labor page
        /// </summary>
        public SydabexCommand GotoPartsLaborCommand => _gotoPartsLaborCommand
            ?? (_gotoPartsLaborCommand = new SydabexCommand(async () =>
           {
               await ExecuteAsync(async () =>
                {
                    if (OrderItemInfoViewModel == null)
                    {
                        return;
                    }
                    var navigationData = new PartsLaborViewNavigationModel
                    {
                        ServiceOrderItemId = ServiceOrderItemId,
                        DisplayAssetPriorityModel = OrderItemInfoViewModel.DisplayAssetPriorityModel
                    };

                   // As in the checklist command, selection is cleared before navigating.
                   SetSelectedBatchViews(null);
                   await NavigationService.NavigateWithoutHistoryAsync<PartsLaborViewModel>(navigationData);
               });
           }));

        /// <summary>
        /// Goto labels page
        /// </summary>
        public SydabexCommand GotoLabelsCommand => _gotoLabelsCommand
           ?? (_gotoLabelsCommand = new SydabexCommand(async () =>
           {
               await ExecuteAsync(async () =>
                {
                    if (OrderItemInfoViewModel == null)
                    {
                        return;
                    }

                    var navigationData = new LabelsReportsViewNavigationModel
                    {
                        ServiceOrderItemId = ServiceOrderItemId,
                        DisplayAssetPriorityModel = OrderItemInfoViewModel.DisplayAssetPriorityModel
                    };
                   // Same ordering as the other page commands: clear selection, then navigate.
                   SetSelectedBatchViews(null);

                   await NavigationService.NavigateWithoutHistoryAsync<LabelsReportsViewModel>(navigationData);
               });
           }));

        /// <summary>
        /// Goto charges page
        /// </summary>
        public SydabexCommand GotoChargesCommand => _gotoChargesCommand
            ?? (_gotoChargesCommand = new SydabexCommand(async () =>
           {
               await ExecuteAsync(async () =>
                {
                    if (OrderItemInfoViewModel == null)
                    {
                        return;
                    }

                    var navigationData = new ChargesViewNavigationModel
                    {
                        ServiceOrderItemId = ServiceOrderItemId,
                        DisplayAssetPriorityModel = OrderItemInfoViewModel.DisplayAssetPriorityModel
                    };
                   // Selection is cleared before navigating, like the other sibling-page commands.
                   SetSelectedBatchViews(null);

                   await NavigationService.NavigateWithoutHistoryAsync<ChargesViewModel>(navigationData);
               });
           }));

        /// <summary>
        /// Contact support
        /// </summary>
        public SydabexCommand ContactSupportCommand =>
            _contactSupportCommand ?? (_contactSupportCommand = new SydabexCommand(async () =>
            {

                await ExecuteAsync(async () =>
                {
                    // Unlike the page commands, this needs no OrderItemInfoViewModel and runs
                    // whatever the load state is.
                    var bugReportService = DependencyResolver.Resolve<IBugReportService>();
                    await bugReportService.ShareBugReportAsync();
                });
            }));

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public BaseMeasurementsViewModel()
        {
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~BaseMeasurementsViewModel()
        {
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Initializes the data
        /// </summary>
        protected async Task Init(INavigationData navigationData)
        {
            // Besides the item id, this navigation data carries the SelectedBatchId that is
            // applied at the end of Init.
            var data = navigationData.GetDataOfType<BaseOrderItemNavigationData>();
            ServiceOrderItemId = data.ServiceOrderItemId;

            // Id 0 means no item: the method returns before any service call, leaving BatchViews
            // null and the lock and checklist flags at their defaults.
            if (ServiceOrderItemId == 0)
            {
                return;
            }

            var orderItemService = DependencyResolver.Resolve<IOrderItemService>();
            var serviceOrderItem = await orderItemService.GetFulfilmentOrderItemInfoViewViewAsync(ServiceOrderItemId);
            // Only CheckInComplete locks; any other work status leaves the flag false.
            IsWorkStatusLocked = serviceOrderItem.WorkStatus == WorkStatus.CheckInComplete;

            // Must follow the ServiceOrderItemId assignment, because the helper reads the property
            // rather than taking a parameter.
            ChecklistResultStatus = await GetChecklistResultStatusAsync();

            var measurementInitService = DependencyResolver.Resolve<IMeasurementInitService>();
            var batchTypes = await measurementInitService.GetMeasurementBatchTypesByServiceOrderItemIdAsync(ServiceOrderItemId);
            // Automation ids are written onto the raw batch views before mapping, so the mapped
            // models are built from views that already carry them.
            SetAutomationIds(batchTypes);

            // Each view is mapped to a data model in the order the service returned them, and the
            // result replaces the collection as a whole.
            BatchViews = batchTypes.Select(SydabexMapper.Map<MeasurementBatchDataModel>).ToObservableCollection();
            // This has to come after BatchViews is assigned, since SetSelectedBatchViews returns
            // early while the collection is null.
            SetSelectedBatchViews(data.SelectedBatchId);
        }

        /// <summary>
        /// Set selected batch views
        /// </summary>
        public void SetSelectedBatchViews(int? selectedBatchId)
        {
            // With no batches loaded, even SelectedBatchId is left unchanged.
            if (BatchViews == null)
            {
                return;
            }
            SelectedBatchId = selectedBatchId;

            foreach (var batchView in BatchViews)
            {
                // Example: with id 7, only the batch whose MeasurementBatchId is 7 becomes
                // selected. With null, every batch is cleared. With an id no batch has, none is
                // selected, but SelectedBatchId still holds that id.
                batchView.IsSelected = selectedBatchId.HasValue && batchView.MeasurementBatchId == selectedBatchId.Value;
            }
        }
        #endregion
        #region Private methods

        private void SetAutomationIds(List<Sydabex.Data.Views.Measurements.MeasurementBatchView> batchViews)
        {
            // Separate counters number each batch type from 1 in list order; for AsFound, AsLeft,
            // AsFound the ids come out "AsFound|1", "AsLeft|1", "AsFound|2".
            var asFoundCounter = 1;
            var asLeftCounter = 1;

            foreach (var batchView in batchViews)
            {
                string result;

                // Four pass-like results collapse to "Pass" and three fail-like results to "Fail";
                // every other result, including any unlisted one, becomes "NotServiced".
                switch (batchView.BatchResult)
                {
                    case MeasurementBatchResult.Pass:
                    case MeasurementBatchResult.Repaired:
                    case MeasurementBatchResult.AdjustedInSpecs:
                    case MeasurementBatchResult.PassLimited:
                        result = "Pass";
                        break;

                    case MeasurementBatchResult.Fail:
                    case MeasurementBatchResult.AdjustedOutOfSpecs:
                    case MeasurementBatchResult.FailLimited:
                        result = "Fail";
                        break;

                    default:
                        result = "NotServiced";
                        break;
                }

                // The enum is formatted by its member name, giving strings such as "AsLeft|Fail".
                batchView.ResultIconAutomationId = $"{batchView.BatchType}|{result}";

                // Batch types other than AsFound and AsLeft keep their existing AutomationId and
                // advance neither counter.
                switch (batchView.BatchType)
                {
                    case MeasurementBatchType.AsFound:
                        batchView.AutomationId = batchView.BatchType + "|" + asFoundCounter;
                        asFoundCounter++;
                        break;

                    case MeasurementBatchType.AsLeft:
                        batchView.AutomationId = batchView.BatchType + "|" + asLeftCounter;
                        asLeftCounter++;
                        break;
                }
            }
        }

        /// <summary>
        /// Subscribe to messaging center
        /// </summary>
        public override void Subscribe()
        {
            // The message key is the enum member's name, produced by the "G" format; UnSubscribe
            // must build the same string.
            MessagingCenter.Subscribe<BaseViewModel, object>(this, MessagingEnum.ServiceLevelUpdated.ToString("G"), async (sender, argument) =>
            {
                await ExecuteAsync(async () =>
                {
                    // The handler refreshes only when a measurement page is set, meaning a value
                    // other than the enum default. It then clears the selection and reopens the
                    // checklist through NavigateToAsync.
                    if (CurrentMeasurementViewPage != default(MeasurementViewPage))
                    {
                        var navigationData = new ChecklistViewNavigationModel
                        {
                            ServiceOrderItemId = ServiceOrderItemId,
                            DisplayAssetPriorityModel = OrderItemInfoViewModel.DisplayAssetPriorityModel
                        };

                        //Refresh the checklist page
                        SetSelectedBatchViews(null);
                        await NavigationService.NavigateToAsync<ChecklistViewModel>(navigationData);
                    }
                });
            });

            MessagingCenter.Subscribe<BaseViewModel, object>(this, MessagingEnum.WorkStatusUpdated.ToString("G"), (sender, argument) =>
            {
                // A null argument is ignored and the lock keeps its value.
                if (argument == null)
                {
                    return;
                }

                // The argument's text is parsed as a WorkStatus member name or numeric value; text
                // that does not parse leaves the lock unchanged.
                if (Enum.TryParse(argument.ToString(), out WorkStatus workStatus))
                {
                    IsWorkStatusLocked = workStatus == WorkStatus.CheckInComplete;
                }
            });

            //Subscribe to other messages
            base.Subscribe();
        }

        /// <summary>
        /// Unsubscribe from messaging center
        /// </summary>
        public override void UnSubscribe()
        {
            // Sender type, argument type and key must match the Subscribe calls exactly, or the
            // handlers stay registered.
            MessagingCenter.Unsubscribe<BaseViewModel, object>(this, MessagingEnum.ServiceLevelUpdated.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, object>(this, MessagingEnum.WorkStatusUpdated.ToString("G"));
            // The base unsubscribe runs after this class's own keys are removed, mirroring
            // Subscribe.
            base.UnSubscribe();
        }

        /// <summary>
        /// Get checklist result status
        /// </summary>
        /// <returns></returns>
        protected async Task<ChecklistResultStatus> GetChecklistResultStatusAsync()
        {
            // The as-found and as-left checklist results of the current item are combined into one
            // status.
            var orderItemService = DependencyResolver.Resolve<IOrderItemService>();
            var item = await orderItemService.GetFulfilmentCheckListResultStatusesViewAsync(ServiceOrderItemId);

            // An as-left failure decides the outcome on its own, whatever the as-found result is.
            if (item.AsLeftCheck == ChecklistResultStatus.Fail)
            {
                return ChecklistResultStatus.Fail;
            }
            // An as-found failure counts only when the as-left check did not pass. Example: Fail
            // with NotSet gives Fail, while Fail with Pass falls through to the next check.
            if (item.AsFoundCheck == ChecklistResultStatus.Fail && item.AsLeftCheck != ChecklistResultStatus.Pass)
            {
                return ChecklistResultStatus.Fail;
            }
            // A pass on either check gives Pass, including an as-found failure followed by an
            // as-left pass.
            if (item.AsLeftCheck == ChecklistResultStatus.Pass || item.AsFoundCheck == ChecklistResultStatus.Pass)
            {
                return ChecklistResultStatus.Pass;
            }

            // Reached when neither check is Pass or Fail, for example when both are NotSet.
            return ChecklistResultStatus.NotSet;
        }
        #endregion
    }
}
