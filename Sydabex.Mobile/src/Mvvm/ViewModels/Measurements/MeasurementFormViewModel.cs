/*
 * Backs the as-found or as-left measurement entry page for one service order item. It reads the
 * batch id and type from navigation data, loads the batch and its related data through the
 * measurement services, and builds one MeasurementSetViewModel per measurement set. Commands
 * toggle the compact and data-only layouts, switch between the as-found and last-service overlays,
 * commence work, recalculate uncertainties, open the sandbox condition and specification pages,
 * and start the copy of as-found data. MessagingCenter messages from other view models trigger
 * reloads, status refreshes and batch-result updates; the message-driven, commence and copy
 * reloads first unsubscribe the old set view models. MeasurementBatch, MeasurementSetViewModel and
 * _measurementBatchId are the shared state that these paths read and rewrite.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Utils;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Mobile.Mvvm.Models.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements.Conditions;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements.Specifications;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.Orders.Interfaces;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using Sydabex.Mobile.Helpers;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements
{
    /// <summary>
    /// Several members are used here but not declared in this class: ServiceOrderItemId,
    /// BatchViews, IsBusy, NavigationService, OrderItemInfoViewModel, IsWorkStatusLocked,
    /// CurrentMeasurementViewPage, ExecuteAsync and OnPropertyChanged. They are reached through
    /// BaseMeasurementsViewModel. ServiceOrderItemId is set during initialisation and then keys
    /// every order-item service call made here.
    /// </summary>
    public class MeasurementFormViewModel : BaseMeasurementsViewModel
    {
        /// <summary>
        /// Each command field starts null and is filled by its property getter on first read
        /// through the ?? pattern. A binding that reads the property twice gets the same
        /// SydabexCommand instance.
        /// </summary>
        private SydabexCommand _showSpecificationPageCommand;
        private SydabexCommand _copyFromAsFoundCommand;
        private SydabexCommand _commenceWorkCommand;
        private SydabexCommand _loadMeasurementCommand;
        private SydabexCommand _loadSandboxEnvironmentConditionsCommand;
        private SydabexCommand _recalculateUncertaintiesCommand;
        private SydabexCommand _compactEntryForm;
        private SydabexCommand _overlayAsFoundDataCommand;
        private SydabexCommand _overlayLastServiceDataCommand;
        private SydabexCommand _dataOnlyFormCommand;
        /// <summary>
        /// Holds the batch data model from the latest load. LoadMeasurementCommandAsync assigns a
        /// fresh instance each time, so anything that captured the previous instance still points
        /// at the old object after a reload.
        /// </summary>
        private MeasurementBatchDataModel _measurementBatch;
        /// <summary>
        /// Both visibility flags are recomputed on each load, from the batch's measurement sets and
        /// its sandbox condition.
        /// </summary>
        private bool _sandboxButtonVisible;
        private bool _calculateUncertaintyButtonVisible;
        /// <summary>
        /// Both enabled flags follow MeasurementBatch.IsCommenced on each load, and are set to true
        /// at the end of CommenceWorkApplyAsync.
        /// </summary>
        private bool _sandboxButtonEnabled;
        private bool _calculateUncertaintyButtonEnabled;
        /// <summary>
        /// Ordered like MeasurementBatch.MeasurementSets. In this class the field is only ever
        /// replaced as a whole, never edited item by item.
        /// </summary>
        private ObservableCollection<MeasurementSetViewModel> _measurementSetViewModel;
        private MeasurementBatchType _batchType;
        /// <summary>
        /// Id that LoadMeasurementCommandAsync loads from. It starts as the navigation value and is
        /// changed only by CopyAsFoundAsync, which points it at the batch id returned by the clone.
        /// </summary>
        private int _measurementBatchId;
        private int? _lastServiceMeasurementBatchId;
        private string _pageTitle;
        private WorkStatus _serviceOrderItemStatus;
        private bool _isAsLeft;
        /// <summary>
        /// Written only by the CompactEntryForm toggle and copied into Settings.CompactEntryForm
        /// there. It is not read from Settings in this class, so each form starts with false.
        /// </summary>
        private bool _isCompactEntryForm;
        /// <summary>
        /// Sets are cleaned up before the collection is dropped and the batch is disposed.
        /// </summary>
        public override void Cleanup()
        {
            // Each set view model runs its own Cleanup while the collection is still reachable.
            // Once the field is nulled below, they can no longer be reached from this form.
            foreach (var model in MeasurementSetViewModel)
            {
                model.Cleanup();
            }

            // Assigning null raises PropertyChanged for MeasurementSetViewModel with a null
            // collection, before the batch is disposed.
            MeasurementSetViewModel = null;
            // The null-conditional call lets Cleanup skip disposal when no batch model was ever
            // assigned.
            MeasurementBatch?.Dispose();
            // Base cleanup runs last, after this class has released the objects it created.
            base.Cleanup();
        }

        /// <summary>
        /// Like the other notifying properties in this class, the setter returns early on an
        /// unchanged value, so a no-op assignment raises no PropertyChanged. BatchType is set once
        /// in InitializeAsync and is the value the message handlers compare their argument against.
        /// </summary>
        public MeasurementBatchType BatchType
        {
            get => _batchType;
            set
            {
                if (value == _batchType)
                {
                    return;
                }

                _batchType = value;
                OnPropertyChanged(nameof(BatchType));
            }
        }
        /// <summary>
        /// Set once during initialisation from BatchType. AsFound gives the as-found title and any
        /// other type gives the as-left title.
        /// </summary>
        public string PageTitle
        {
            get => _pageTitle;
            set
            {
                if (value == _pageTitle)
                {
                    return;
                }

                _pageTitle = value;
                OnPropertyChanged(nameof(PageTitle));
            }
        }
        /// <summary>
        /// Filled from the order item service during initialisation and refreshed by the
        /// ServiceOrderItemChanged handler. Nothing else in this class writes it.
        /// </summary>
        public WorkStatus ServiceOrderItemStatus
        {
            get => _serviceOrderItemStatus;
            set
            {
                if (value == _serviceOrderItemStatus)
                {
                    return;
                }

                _serviceOrderItemStatus = value;
                OnPropertyChanged(nameof(ServiceOrderItemStatus));
            }
        }

        /// <summary>
        /// Caches the id of the previous service's batch for the last-service overlay.
        /// LoadMeasurementCommandAsync does not touch it, so a cached id stays in place across
        /// reloads and copy operations on this form.
        /// </summary>
        public int? LastServiceMeasurementBatchId
        {
            get => _lastServiceMeasurementBatchId;
            set
            {
                if(value == _lastServiceMeasurementBatchId) return;
                _lastServiceMeasurementBatchId = value;
                OnPropertyChanged(nameof(LastServiceMeasurementBatchId));
            }
        }

        /// <summary>
        /// True only for MeasurementBatchType.AsLeft. It is set once in InitializeAsync and picks
        /// CurrentMeasurementViewPage there.
        /// </summary>
        public bool IsAsLeft
        {
            get => _isAsLeft;
            set
            {
                if (value == _isAsLeft)
                {
                    return;
                }
                _isAsLeft = value;
                OnPropertyChanged(nameof(IsAsLeft));
            }
        }

        /// <summary>
        /// Runs the set-up in a fixed order: identity and batch type from the navigation model,
        /// then title and page, order item info, work status, the batch load, and finally the base
        /// initialisation. Each later step reads values the earlier ones assigned.
        /// </summary>
        public override async Task InitializeAsync(INavigationData navigationData)
        {
            // Every identifier this form uses comes from the MeasurementFormViewNavigationModel
            // extracted here: order item id, batch type, batch id and the asset priority model.
            var data = navigationData.GetDataOfType<MeasurementFormViewNavigationModel>();

            // Assigned first because the order item info, the status query and
            // LoadMeasurementCommandAsync all read it.
            ServiceOrderItemId = data.ServiceOrderItemId;
            BatchType          = data.MeasurementBatchType;
            // IsAsLeft is derived from BatchType and drives the page choice below.
            IsAsLeft = BatchType == MeasurementBatchType.AsLeft;
            // Stored in the field rather than in MeasurementBatch, because no batch model exists
            // yet. LoadMeasurementCommandAsync uses this id to fetch the batch.
            _measurementBatchId              = data.MeasurementBatchId;

            // Load the page title
            PageTitle = BatchType == MeasurementBatchType.AsFound ? Resources.Sydabex_Measurement_AsFound_Data : Resources.Sydabex_Measurement_AsLeft_Data;

            // The current page follows the batch type: as-left or as-found.
            CurrentMeasurementViewPage = IsAsLeft ? MeasurementViewPage.AsLeft : MeasurementViewPage.AsFound;

            // Load the order item info view model

            var orderItemInfoViewNavigationModel = new OrderItemInfoViewNavigationModel()
            {
                ServiceOrderItemId        = ServiceOrderItemId,
                DisplayAssetPriorityModel = data.DisplayAssetPriorityModel
            };

            // A new order item info view model is created on each initialisation and replaces any
            // earlier one.
            OrderItemInfoViewModel = new OrderItemInfoViewModel();
            // The order item info is initialised before the measurement load, because set view
            // models read its DisplayAssetPriorityModel.
            await OrderItemInfoViewModel.InitializeAsync(orderItemInfoViewNavigationModel);

            // The work status is fetched before the batch load, so ServiceOrderItemStatus is
            // already set when the set view models are built.
            ServiceOrderItemStatus = await DependencyResolver.Resolve<IOrderItemService>().GetServiceOrderItemWorkStatusAsync(ServiceOrderItemId);

            // Load the measurement
            await ExecuteAsync(LoadMeasurementCommandAsync);

            // The base initialisation runs after the batch is loaded.
            await base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Registers handlers keyed by message names from ToString("G"), which yields the enum
        /// member name. Sender and receiver must use the same MessagingEnum member and the same
        /// generic argument types for a message to arrive. BatchType is read at registration time,
        /// so it must already be set when Subscribe runs for the as-left copy handler to be
        /// registered.
        /// </summary>
        public override void Subscribe()
        {
            // Example: on a ToolSelected message carrying AsLeft, an as-found form returns at
            // once. The as-left form unsubscribes its sets and reloads its batch.
            MessagingCenter.Subscribe<BaseViewModel, MeasurementBatchType>(this, MessagingEnum.ToolSelected.ToString("G"),
                                                                           async (sender, argument) =>
                                                                           {
                                                                               // ToolSelected, SpecificationUpdated and
                                                                               // ConditionUpdated are broadcast for both batch
                                                                               // types. Only a message for this form's type
                                                                               // triggers a reload.
                                                                               if (argument != BatchType) return;

                                                                               // Old set view models are unsubscribed before the
                                                                               // reload replaces them.
                                                                               UnsubscribeMeasurementSetAndRelated();
                                                                               await ExecuteAsync(LoadMeasurementCommandAsync);
                                                                           });
            MessagingCenter.Subscribe<BaseViewModel, MeasurementBatchType>(this, MessagingEnum.SpecificationUpdated.ToString("G"),
                                                                           async (sender, argument) =>
                                                                           {
                                                                               if (argument != BatchType) return;

                                                                               UnsubscribeMeasurementSetAndRelated();
                                                                               await ExecuteAsync(LoadMeasurementCommandAsync);
                                                                           });
            MessagingCenter.Subscribe<BaseViewModel, MeasurementBatchType>(this, MessagingEnum.ConditionUpdated.ToString("G"),
                                                                           async (sender, argument) =>
                                                                           {
                                                                               if (argument != BatchType) return;
        
                                                                               UnsubscribeMeasurementSetAndRelated();
                                                                               await ExecuteAsync(LoadMeasurementCommandAsync);
                                                                           });

            if (BatchType == MeasurementBatchType.AsLeft)
            {
                // Registered on Application.Current rather than on this view model, so the
                // unsubscribe call must also pass Application.Current or the handler stays
                // attached. It is only registered for an as-left form. Copying from as-found into
                // an as-found batch has no meaning.
                MessagingCenter.Subscribe<BaseViewModel, CloneAsFoundModel>(Application.Current, MessagingEnum.CopyFromAsFoundConfirmed.ToString("G"),
                                                                            async (sender, cloneAsFoundModel) =>
                                                                            {
                                                                                // Runs through ExecuteAsync with the same flags as
                                                                                // commence work, so the clone and reload go through
                                                                                // the shared busy and error handling.
                                                                                await ExecuteAsync(async () =>
                                                                                                   {
                                                                                                       // BatchType is checked again when the message
                                                                                                       // arrives, because a handler registered on the
                                                                                                       // application object can outlive the state it was
                                                                                                       // registered under.
                                                                                                       if (BatchType == MeasurementBatchType.AsLeft)
                                                                                                       {
                                                                                                           // The user's choices in CloneAsFoundModel (custom
                                                                                                           // fields, data, specifications) pass straight into
                                                                                                           // the clone descriptor built in CopyAsFoundAsync.
                                                                                                           await CopyAsFoundAsync(cloneAsFoundModel);
                                                                                                       }
                                                                                                   }, false, true);
                                                                            });
            }

            // Discarding all readings reloads regardless of batch type.
            MessagingCenter.Subscribe<BaseViewModel>(this, MessagingEnum.AllReadingsDiscarded.ToString("G"), async sender =>
                                                                                                             {
                                                                                                                 UnsubscribeMeasurementSetAndRelated();
                                                                                                                 await ExecuteAsync(LoadMeasurementCommandAsync);
                                                                                                             });
            // This handler reloads no measurement data. It only refreshes the lock flag and the
            // work status of the order item.
            MessagingCenter.Subscribe<BaseViewModel>(this, MessagingEnum.ServiceOrderItemChanged.ToString("G"), async sender =>
                                                                                                                            {
                                                                                                                                await ExecuteAsync(async () =>
                                                                                                                                                   {
                                                                                                                                                       // Example: a WorkStatus of Lock sets
                                                                                                                                                       // IsWorkStatusLocked to true and any other status
                                                                                                                                                       // sets it to false. In both cases
                                                                                                                                                       // ServiceOrderItemStatus takes the new status.
                                                                                                                                                       var orderItem = await DependencyResolver.Resolve<IOrderItemService>().GetFulfilmentOrderItemInfoViewViewAsync(ServiceOrderItemId);
                                                                                                                                                       // Refreshes the lock flag and work status from the
                                                                                                                                                       // service whenever the order item changes elsewhere.
                                                                                                                                                       IsWorkStatusLocked = orderItem.WorkStatus == WorkStatus.Lock;
                                                                                                                                                       ServiceOrderItemStatus = orderItem.WorkStatus;
                                                                                                                                                   });
                                                                                                                            });

            // Synchronous handler that queries no service. It copies MeasurementBatch.BatchResult
            // as it stands in memory, and the int argument is used only to match the batch id.
            // Example: with argument 42 and MeasurementBatch.Id 42, the view whose
            // MeasurementBatchId is 42 gets the batch's current result; argument 17 leaves every
            // view unchanged.
            MessagingCenter.Subscribe<BaseViewModel, int>(this, MessagingEnum.MeasurementBatchResultUpdated.ToString("G"), (sender, argument) =>
                                                          {
                                                              // An argument of 0 is ignored. Only the result of
                                                              // the batch currently shown is copied into its
                                                              // matching batch view.
                                                              if (argument != 0 && argument == MeasurementBatch.Id)
                                                              {
                                                                  // FirstOrDefault updates at most one view. If
                                                                  // several views share the id only the first is
                                                                  // changed, and none is changed when no view matches.
                                                                  var batchView = BatchViews.FirstOrDefault(item => item.MeasurementBatchId == MeasurementBatch.Id);
                                                                  if (batchView != null)
                                                                  {
                                                                      batchView.BatchResult = MeasurementBatch.BatchResult;
                                                                  }
                                                              }

                                                          });
            
            // The base registrations are added after this class's own.
            base.Subscribe();
        }

        /// <summary>
        /// Removes the registrations made in Subscribe using the same subscriber object, message
        /// name and generic types. MessagingCenter matches on all three, so a mismatch in any of
        /// them leaves a handler attached.
        /// </summary>
        public override void UnSubscribe()
        {
            MessagingCenter.Unsubscribe<BaseViewModel, MeasurementBatchType>(this, MessagingEnum.ToolSelected.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, MeasurementBatchType>(this, MessagingEnum.SpecificationUpdated.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, MeasurementBatchType>(this, MessagingEnum.ConditionUpdated.ToString("G"));
            // Called whatever BatchType is, so it also runs for an as-found form where Subscribe
            // registered no copy handler.
            MessagingCenter.Unsubscribe<BaseViewModel, CloneAsFoundModel>(Application.Current, MessagingEnum.CopyFromAsFoundConfirmed.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel>(this, MessagingEnum.AllReadingsDiscarded.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, int>(this, MessagingEnum.MeasurementBatchResultUpdated.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel>(this, MessagingEnum.ServiceOrderItemChanged.ToString("G"));

            // The base unsubscription follows this class's own, mirroring the order in Subscribe.
            base.UnSubscribe();
        }

        /// <summary>
        /// The commands and most handlers dereference this property directly. They rely on the load
        /// in InitializeAsync having assigned a batch model before they run.
        /// </summary>
        public MeasurementBatchDataModel MeasurementBatch
        {
            get => _measurementBatch;
            set
            {
                if (value == _measurementBatch)
                {
                    return;
                }
        
                _measurementBatch = value;
                OnPropertyChanged(nameof(MeasurementBatch));
            }
        }

        /// <summary>
        /// Toggled by the CompactEntryForm command. Its new value is sent to other view models with
        /// the CompactEntryForm message.
        /// </summary>
        public bool IsCompactEntryForm
        {
            get => _isCompactEntryForm;
            set
            {
                if (value == _isCompactEntryForm)
                {
                    return;
                }
                
                _isCompactEntryForm = value;
                OnPropertyChanged(nameof(IsCompactEntryForm));
            }
        }

        /// <summary>
        /// Whether the 'Calculate MU' button is enabled or not.
        /// The 'Calculate MU' button should be enabled,
        /// only when the measurement work was commenced.
        /// </summary>
        public bool CalculateUncertaintyButtonEnabled
        {
            get => _calculateUncertaintyButtonEnabled;
            set
            {
                if (value == _calculateUncertaintyButtonEnabled)
                {
                    return;
                }
                _calculateUncertaintyButtonEnabled = value;
                OnPropertyChanged(nameof(CalculateUncertaintyButtonEnabled));
            }
        }
        
        /// <summary>
        /// Whether the 'Sandbox' button is enabled or not.
        /// The 'Sandbox' button should be enabled,
        /// only when the measurement work was commenced.
        /// </summary>
        public bool SandboxButtonEnabled
        {
            get => _sandboxButtonEnabled;
            set
            {
                if (value == _sandboxButtonEnabled)
                {
                    return;
                }
                _sandboxButtonEnabled = value;
                OnPropertyChanged(nameof(SandboxButtonEnabled));
            }
        }

        /// <summary>
        /// Recomputed on each load by passing the sandbox condition id to
        /// MeasurementInterfaceUtil.SandboxButtonVisible. The id is null when the batch has no
        /// sandbox condition.
        /// </summary>
        public bool SandboxButtonVisible
        {
            get => _sandboxButtonVisible;
            set
            {
                if (value == _sandboxButtonVisible)
                {
                    return;
                }

                _sandboxButtonVisible = value;
                OnPropertyChanged(nameof(SandboxButtonVisible));
            }
        }

        /// <summary>
        /// Recomputed on each load from whether any measurement set has DisplayMu set.
        /// </summary>
        public bool CalculateUncertaintyButtonVisible
        {
            get => _calculateUncertaintyButtonVisible;
            set
            {
                if (value == _calculateUncertaintyButtonVisible)
                {
                    return;
                }

                _calculateUncertaintyButtonVisible = value;
                OnPropertyChanged(nameof(CalculateUncertaintyButtonVisible));
            }
        }

        /// <summary>
        /// Reloads the batch through ExecuteAsync with its default arguments, for binding from the
        /// view.
        /// </summary>
        public SydabexCommand LoadMeasurementCommand
        {
            get
            {
                return _loadMeasurementCommand ?? (_loadMeasurementCommand = new SydabexCommand(async () =>
                                                                                               {
                                                                                                   await ExecuteAsync(LoadMeasurementCommandAsync);
                                                                                               }));
            }
        }

        /// <summary>
        /// Commences work in up to two confirmation steps. First comes an acclimation warning, when
        /// the batch has requirements that produce message text. Then, inside CommenceWorkAsync,
        /// comes a takeover confirmation when another employee commenced the batch.
        /// </summary>
        public SydabexCommand CommenceWorkCommand
        {
            get
            {
                return _commenceWorkCommand ?? (_commenceWorkCommand = new SydabexCommand(async () =>
                                                                                         {
                                                                                             // Example: requirements exist and yield text, so
                                                                                             // only the warning popup is shown at this point.
                                                                                             // Accepting pops the popup and runs
                                                                                             // CommenceWorkAsync. No dismiss delegate is set, so
                                                                                             // cancelling runs nothing from this class and the
                                                                                             // batch is not commenced.
                                                                                             await ExecuteAsync(async () =>
                                                                                                                {
                                                                                                                    /*
                                                                                                                     * Check for AcclimationRequirements
                                                                                                                     * if no requirements found.
                                                                                                                     * perform CommenceWork. Otherwise,
                                                                                                                     * show a warning to the user prior
                                                                                                                     * commencing the work.
                                                                                                                     */
                                                                                                                    var requirements = await DependencyResolver.Resolve<IMeasurementCommandService>()
                                                                                                                                                               .GetAcclimationRequirementsViewsByBatchAsync(MeasurementBatch.Id);

                                                                                                                    // With no acclimation requirements, work is
                                                                                                                    // commenced straight away.
                                                                                                                    if (requirements.Any())
                                                                                                                    {
                                                                                                                        var message = AcclimationRequirementsHelper.CreateAcclimationRequirementMessage(requirements);

                                                                                                                        // If the requirements produce no message text, work
                                                                                                                        // is commenced without a warning.
                                                                                                                        if (message.IsNotNullOrWhiteSpace())
                                                                                                                        {
                                                                                                                            /*
                                                                                                                             * Show alert view before commencing work.
                                                                                                                             */
                                                                                                                            var alert = new AlertViewNavigationModel
                                                                                                                                        {
                                                                                                                                            Message                = message,
                                                                                                                                            Title                  = Resources.MeasurementForm_AcclimationRequirementsTitle,
                                                                                                                                            AcceptTitle            = Resources.Common_Proceed,
                                                                                                                                            DismissTitle           = Resources.Common_Cancel,
                                                                                                                                            IsConfirmationAlert    = true,
                                                                                                                                            AcceptDelegate         = async () =>
                                                                                                                                                                     {
                                                                                                                                                                         // The warning popup is closed before commencing, so
                                                                                                                                                                         // a takeover confirmation that follows can be pushed
                                                                                                                                                                         // on its own.
                                                                                                                                                                         await
                                                                                                                                                                             NavigationService
                                                                                                                                                                                .PopPopupAsync
                                                                                                                                                                                    ();
                                                                                                                                                                         await CommenceWorkAsync();
                                                                                                                                                                     }
                                                                                                                                        };

                                                                                                                            await NavigationService.PushPopupAsync<AlertViewModel>(alert);
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            await CommenceWorkAsync();
                                                                                                                        }
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        await CommenceWorkAsync();
                                                                                                                    }
                                                                                                                }, false, true);
                                                                                         }));
            }
        }

        /// <summary>
        /// Toggles between the compact and the full entry layout, saves the choice, clears both
        /// overlays, and tells other view models about the new layout and the hidden overlay.
        /// </summary>
        public SydabexCommand CompactEntryForm
        {
            get
            {
                return _compactEntryForm ?? (_compactEntryForm = new SydabexCommand(() =>
                                                                                   {
                                                                                       // IsBusy is managed directly here because this
                                                                                       // command is synchronous and does not use
                                                                                       // ExecuteAsync.
                                                                                       IsBusy                = true;
                                                                                       IsCompactEntryForm    = !IsCompactEntryForm;

                                                                                       // The compact-form choice persists in Settings
                                                                                       // beyond this page.
                                                                                       Settings.CompactEntryForm = IsCompactEntryForm;

                                                                                       // Changing the layout clears both overlays, and the
                                                                                       // sets are told to hide their overlay.
                                                                                       SetOverlayAsFoundDataValue(false);
                                                                                       SetOverlayLastServiceDataValue(false);

                                                                                       // Subscribers receive the new layout value first and
                                                                                       // then the overlay reset, in this order.
                                                                                       MessagingCenter.Send<BaseViewModel, bool>(this,
                                                                                                                                       MessagingEnum.CompactEntryForm.ToString("G"),
                                                                                                                                       IsCompactEntryForm);
                                                                                       MessagingCenter.Send<BaseViewModel, bool>(this,
                                                                                                                                       MessagingEnum.DataOverlaySelected.ToString("G"), false);

                                                                                       IsBusy = false;
                                                                                   }));
            }
        }

        /// <summary>
        /// Toggles the as-found overlay. The overlay rows are the as-found measurements of the same
        /// service order item, and they are fetched only when switching on in an as-left form.
        /// </summary>
        public SydabexCommand OverlayAsFoundDataCommand
        {
            get
            {
                return _overlayAsFoundDataCommand ?? (_overlayAsFoundDataCommand = new SydabexCommand(async () =>
                                                                                                     {
                                                                                                         await ExecuteAsync(async () =>
                                                                                                                            {
                                                                                                                                // Toggles the as-found overlay and clears the
                                                                                                                                // last-service overlay.
                                                                                                                                SetOverlayAsFoundDataValue(!MeasurementBatch.IsOverlayAsFoundData);
                                                                                                                                // Clearing the last-service flag after setting the
                                                                                                                                // as-found flag leaves IsOverlayVisible equal to the
                                                                                                                                // new as-found flag. Example: as-found off and
                                                                                                                                // last-service on; the toggle sets as-found on, then
                                                                                                                                // last-service off, so visibility ends true.
                                                                                                                                SetOverlayLastServiceDataValue(false);

                                                                                                                                // The condition is checked here to prevent unnecessary Db calls.
                                                                                                                                if (MeasurementBatch.IsOverlayAsFoundData && BatchType == MeasurementBatchType.AsLeft)
                                                                                                                                {
                                                                                                                                    var measurementService = DependencyResolver.Resolve<IMeasurementService>();

                                                                                                                                    // Replaces the overlay rows on every switch-on, so
                                                                                                                                    // each activation reads the as-found data again. In
                                                                                                                                    // an as-found form this fetch is skipped and
                                                                                                                                    // MeasurementSetOverlayViews keeps its current
                                                                                                                                    // value, but the message below is still sent with
                                                                                                                                    // the new flag.
                                                                                                                                    MeasurementBatch.MeasurementSetOverlayViews = await measurementService.GetAsFoundMeasurementsAsync(ServiceOrderItemId);
                                                                                                                                }

                                                                                                                                // The message carries the new flag, so sets hide the
                                                                                                                                // overlay when it is switched off.
                                                                                                                                MessagingCenter.Send<BaseViewModel, bool>(this,
                                                                                                                                                                                MessagingEnum.DataOverlaySelected.ToString("G"),
                                                                                                                                                                                MeasurementBatch.IsOverlayAsFoundData);
                                                                                                                            });
                                                                                                     }));
            }
        }
        /// <summary>
        /// Toggles the overlay of readings from the asset's previous service. The batch id for that
        /// service is looked up from the current batch id, the asset id and the batch type, and the
        /// overlay rows are loaded from that batch.
        /// </summary>
        public SydabexCommand OverlayLastServiceDataCommand
        {
            get
            {
                return _overlayLastServiceDataCommand ?? (_overlayLastServiceDataCommand = new SydabexCommand(async () =>
                                                                                                           {
                                                                                                               await ExecuteAsync(async () =>
                                                                                                                                  {
                                                                                                                                      // The two overlays are mutually exclusive. Turning
                                                                                                                                      // one on always turns the other off.
                                                                                                                                      SetOverlayLastServiceDataValue(!MeasurementBatch.IsOverlayLastServiceData);
                                                                                                                                      // Called after the last-service flag is set, so
                                                                                                                                      // IsOverlayVisible ends equal to the new
                                                                                                                                      // last-service flag.
                                                                                                                                      SetOverlayAsFoundDataValue(false);

                                                                                                                                      // Switching off sends false at once. Switching on
                                                                                                                                      // holds back the message until the overlay rows are
                                                                                                                                      // known.
                                                                                                                                      if (!MeasurementBatch.IsOverlayLastServiceData)
                                                                                                                                      {
                                                                                                                                          MessagingCenter.Send<BaseViewModel, bool>(this,
                                                                                                                                                                                          MessagingEnum.DataOverlaySelected.ToString("G"),
                                                                                                                                                                                          false);
                                                                                                                                      }

                                                                                                                                      if (MeasurementBatch.IsOverlayLastServiceData)
                                                                                                                                      {
                                                                                                                                          var measurementService = DependencyResolver.Resolve<IMeasurementService>();

                                                                                                                                          // The last-service batch id is fetched once and
                                                                                                                                          // cached in LastServiceMeasurementBatchId. Later
                                                                                                                                          // toggles reuse it without another service call.
                                                                                                                                          LastServiceMeasurementBatchId = LastServiceMeasurementBatchId ?? await measurementService.GetLastServiceMeasurementBatchIdAsync(MeasurementBatch.Id, MeasurementBatch.AssetId, MeasurementBatch.BatchType);

                                                                                                                                          // If no earlier batch was found, the id becomes 0
                                                                                                                                          // and the overlay query runs with 0.
                                                                                                                                          var lastServiceMeasurementBatchId = LastServiceMeasurementBatchId.GetValueOrDefault();

                                                                                                                                          // Example: with a cached id of 87, the rows of batch
                                                                                                                                          // 87 replace MeasurementSetOverlayViews. If five
                                                                                                                                          // rows come back, the message below is sent with
                                                                                                                                          // true.
                                                                                                                                          MeasurementBatch.MeasurementSetOverlayViews = await measurementService.GetLastMeasurementsAsync(lastServiceMeasurementBatchId);

                                                                                                                                          // The overlay-selected message is only sent when
                                                                                                                                          // earlier readings exist. With an empty result the
                                                                                                                                          // flag stays set but the sets are not told to show
                                                                                                                                          // an overlay.
                                                                                                                                          if (MeasurementBatch.MeasurementSetOverlayViews.Count != 0)
                                                                                                                                          {
                                                                                                                                              MessagingCenter.Send<BaseViewModel, bool>(this,
                                                                                                                                                                                              MessagingEnum.DataOverlaySelected.ToString("G"),
                                                                                                                                                                                              MeasurementBatch.IsOverlayLastServiceData);
                                                                                                                                          }
                                                                                                                                          
                                                                                                                                      }
                                                                                                                                  });
                                                                                                           }));
            }
        }
        /// <summary>
        /// Toggles the data-only layout on the batch, saves the choice to Settings, clears both
        /// overlays and forces the set list to be reassigned.
        /// </summary>
        public SydabexCommand DataOnlyFormCommand
        {
            get
            {
                return _dataOnlyFormCommand ?? (_dataOnlyFormCommand = new SydabexCommand(() =>
                                                                                         {
                                                                                             // This command does not use ExecuteAsync, so IsBusy
                                                                                             // is set and cleared by hand.
                                                                                             IsBusy = true;
                                                                                             // Both overlay flags are cleared before the layout
                                                                                             // flips, so IsOverlayVisible is already false when
                                                                                             // the sets redraw.
                                                                                             SetOverlayLastServiceDataValue(false);
                                                                                             SetOverlayAsFoundDataValue(false);

                                                                                             // The data-only choice is also saved to Settings, so
                                                                                             // later forms open in the same mode.
                                                                                             MeasurementBatch.IsDataOnlyForm = !MeasurementBatch.IsDataOnlyForm;

                                                                                             // Written after the toggle, so Settings holds the
                                                                                             // same value as the current batch model.
                                                                                             Settings.IsDataOnlyForm = MeasurementBatch.IsDataOnlyForm;

                                                                                             // Reassigning a copied collection raises a property
                                                                                             // change so the sets are redrawn in the new
                                                                                             // data-only mode.
                                                                                             MeasurementSetViewModel = MeasurementSetViewModel.ToObservableCollection();

                                                                                             // IsBusy is cleared before the overlay message is
                                                                                             // sent. MessagingCenter.Send invokes subscribers
                                                                                             // synchronously, so their handlers start with the
                                                                                             // form no longer busy.
                                                                                             IsBusy = false;

                                                                                             // Any overlay is switched off because both overlay
                                                                                             // flags were cleared above.
                                                                                             MessagingCenter.Send<BaseViewModel, bool>(this, MessagingEnum.DataOverlaySelected.ToString("G"), false);
                                                                                         }));
            }
        }

        /// <summary>
        /// Opens the sandbox environment condition page for this batch. The work is done by
        /// LoadSandboxEnvironmentConditionsCommandAsync inside ExecuteAsync.
        /// </summary>
        public SydabexCommand LoadSandboxEnvironmentConditionsCommand
        {
            get
            {
                return _loadSandboxEnvironmentConditionsCommand ?? (_loadSandboxEnvironmentConditionsCommand = new SydabexCommand(async () =>
                                                                                                                               {
                                                                                                                                   await ExecuteAsync(async () =>
                                                                                                                                                      {
                                                                                                                                                          await LoadSandboxEnvironmentConditionsCommandAsync();
                                                                                                                                                      });
                                                                                                                               }));
            }
        }

        private async Task LoadSandboxEnvironmentConditionsCommandAsync()
        {
            // Without a sandbox condition the command does nothing, and no message is shown.
            if (MeasurementBatch.SandboxCondition == null)
            {
                return;
            }

            // IsSandbox marks the condition page as the sandbox variant. The order item id, batch
            // id and batch type address the same batch, and the asset priority model is passed on
            // from the order item info view model.
            var data = new SandboxConditionNavigationModel
                       {
                           ServiceOrderItemId        = ServiceOrderItemId,
                           IsSandbox                 = true,
                           BatchType                 = BatchType,
                           MeasurementBatchId        = MeasurementBatch.Id,
                           DisplayAssetPriorityModel = OrderItemInfoViewModel.DisplayAssetPriorityModel
                       };

            // Plain navigation keeps this form in the history, unlike the specification page,
            // which replaces it.
            await NavigationService.NavigateToAsync<ConditionViewModel>(data);
        }

        /// <summary>
        /// Runs its two steps in order inside one ExecuteAsync call, so the reload cannot start
        /// before the service call has finished.
        /// </summary>
        public SydabexCommand RecalculateUncertaintiesCommand
        {
            get
            {
                return _recalculateUncertaintiesCommand ?? (_recalculateUncertaintiesCommand = new SydabexCommand(async () =>
                                                                                                                  {
                                                                                                                      await ExecuteAsync(async () =>
                                                                                                                                         {
                                                                                                                                             // Uncertainties are recalculated on the service side
                                                                                                                                             // first. The reload then picks up the new values.
                                                                                                                                             await DependencyResolver.Resolve<IMeasurementCommandService>()
                                                                                                                                                                     .CalculateUncertaintyAsync(MeasurementBatch.Id);

                                                                                                                                             // Calls the private loader directly, already inside
                                                                                                                                             // this command's ExecuteAsync, rather than going
                                                                                                                                             // through LoadMeasurementCommand.
                                                                                                                                             await LoadMeasurementCommandAsync();
                                                                                                                                         });
                                                                                                                  }));
            }
        }

        /// <summary>
        /// Chooses between the direct path and the takeover path. Example: a CommencedById of null,
        /// or equal to App.CurrentEmployeeId, goes straight to CommenceWorkApplyAsync. A
        /// CommencedById of 9 while the current employee is 4 shows the takeover popup.
        /// </summary>
        private async Task CommenceWorkAsync()
        {
            //Check if already commenced or not
            //If its commenced by some other employee, then we need to show the dialog with a warning to take over
            if (MeasurementBatch.CommencedById != null && MeasurementBatch.CommencedById != App.CurrentEmployeeId)
            {
                // The message is a resource format string filled with the name of the employee who
                // commenced the batch. The title is empty and only an accept delegate is set.
                var data = new AlertViewNavigationModel
                           {
                               Message             = string.Format(Resources.Sydabex_CommenceWork_Confirmation, MeasurementBatch.CommencedByEmployee),
                               Title               = string.Empty,
                               IsConfirmationAlert = true,
                               AcceptDelegate      = async () =>
                                                     {
                                                         // Accepting runs the same apply step as the direct
                                                         // path, under the current login session.
                                                         await CommenceWorkApplyAsync();
                                                     }
                           };
                await NavigationService.PushPopupAsync<AlertViewModel>(data);
            }
            else //Just proceed
            {
                await CommenceWorkApplyAsync();

                // WorkStatusUpdated is sent only on the direct path. The takeover path, which runs
                // through the confirmation popup, calls CommenceWorkApplyAsync without sending it.
                MessagingCenter.Send<BaseViewModel, object>(this, MessagingEnum.WorkStatusUpdated.ToString("G"), null);
            }
        }

        /// <summary>
        /// Commences the batch on the service with the current login session and the recently used
        /// environment factors. It then reports any errors, reloads the batch and marks it
        /// commenced in the view.
        /// </summary>
        private async Task CommenceWorkApplyAsync()
        {
            // The login session is read from Settings at the moment of commencing and passed as is
            // to the command service.
            var session = Settings.LoginSession;

            var measurementCommandService = DependencyResolver.Resolve<IMeasurementCommandService>();

            //Get Recently Used Factors
            var usedFactors = new List<MeasurementCommon.Service.Descriptors.RecentlyUsedFactorDescriptor>();
            // LastEnvironmentConditions holds a JSON list of RecentlyUsedFactorDescriptor, saved
            // as a settings string.
            if (!Settings.LastEnvironmentConditions.Empty())
            {
                // JsonConvert returns null for the literal JSON null, which the check below turns
                // into the empty default list. Malformed JSON throws here, and the commence
                // request is then not sent.
                var conditions = JsonConvert.DeserializeObject<List<MeasurementCommon.Service.Descriptors.RecentlyUsedFactorDescriptor>>(Settings.LastEnvironmentConditions);
                if (conditions != null)
                {
                    usedFactors = conditions;
                }
            }

            // Sends the recently used environment factors with the commence request. If the saved
            // setting is empty or deserialises to null, an empty list is sent.
            var result = await measurementCommandService.CommenceWorkAsync(MeasurementBatch.Id, session, usedFactors);

            // All errors are joined into one alert, one per line. Execution still continues to the
            // reload below.
            if (result.Errors.Any())
            {
                // Example: errors "A" and "B" appear as one alert with two lines. An empty error
                // list shows no alert.
                await NavigationService.AlertAsync(string.Join(Environment.NewLine, result.Errors), Resources.Common_Ok);
            }

            // Set view models are unsubscribed before the reload because the reload replaces the
            // whole collection. The old ones would otherwise keep receiving messages.
            UnsubscribeMeasurementSetAndRelated();
            await LoadMeasurementCommandAsync();
            // IsCommenced is forced to true after the reload, overriding the value the reload
            // derived. This also happens when CommenceWorkAsync returned errors, so the buttons
            // end up enabled either way.
            MeasurementBatch.IsCommenced = true;
            SandboxButtonEnabled         = true;
            CalculateUncertaintyButtonEnabled = true;
        }

        /// <summary>
        /// Rebuilds the form state from the services. It fetches the auxiliary tool type ids, loads
        /// the batch by _measurementBatchId and maps it into a new MeasurementBatchDataModel. It
        /// then derives the commenced, expiry and button flags, builds and initialises one set view
        /// model per measurement set, and finally syncs the batch result into BatchViews.
        /// </summary>
        private async Task LoadMeasurementCommandAsync()
        {
            var measurementToolService = DependencyResolver.Resolve<IMeasurementToolService>();

            var measurementInitService = DependencyResolver.Resolve<IMeasurementInitService>();

            // The auxiliary tool ids are keyed by the service order item rather than by the batch
            // id.
            var auxiliaryMeasurementTools = await measurementToolService.GetAuxiliaryMeasurementToolTypeIdsByItemAsync(ServiceOrderItemId);

            // Uses the field rather than MeasurementBatch.Id, so the first load works before any
            // batch model exists.
            var measurementModel = await measurementInitService.LoadMeasurementBatchAndRelatedAsync(_measurementBatchId);

            // Every load builds a new data model instead of updating the old one. Set view models
            // bound to the previous instance must be replaced, not reused. SetIterator starts at
            // 1.
            MeasurementBatch = new MeasurementBatchDataModel
                               {
                                   ServiceOrderItemId         = measurementModel.ServiceOrderItemId,
                                   AssetId                    = measurementModel.AssetId,
                                   BatchType                  = measurementModel.BatchType,
                                   BatchResult                = measurementModel.BatchResult,
                                   CommencedById              = measurementModel.CommencedById,
                                   Id                         = measurementModel.Id,
                                   MeasurementSets            = measurementModel.MeasurementSets.ToList(),
                                   SandboxCondition           = measurementModel.SandboxCondition,
                                   StandardGroup              = measurementModel.StandardGroup,
                                   StandardId                 = measurementModel.StandardId,
                                   StandardSubtitle           = measurementModel.StandardSubtitle,
                                   StandardTitle              = measurementModel.StandardTitle,
                                   CommencedByEmployee        = measurementModel.GetCommencedFullName(),
                                   SetIterator                = 1
                               };

            // Init runs before the derived flags below are computed.
            MeasurementBatch.Init();

            // Whether the batch counts as commenced is derived from who commenced it, the current
            // employee and the batch result. It is not read from a stored flag.
            MeasurementBatch.IsCommenced = MeasurementInterfaceUtil.IsCommenced(MeasurementBatch.CommencedById, App.CurrentEmployeeId, MeasurementBatch.BatchResult);
            // SandboxConditionsExpired stays null when the batch has no sandbox condition.
            MeasurementBatch.SandboxConditionsExpired = MeasurementBatch.SandboxCondition?.LastModifiedOnUtc.IsConditionExpired();
            // Attached after Init, so Init runs before the auxiliary tool list is set on the
            // model.
            MeasurementBatch.AuxiliaryMeasurementToolTypeIds = auxiliaryMeasurementTools;

            // The Calculate MU button is shown only when at least one set displays measurement
            // uncertainty.
            CalculateUncertaintyButtonVisible = MeasurementInterfaceUtil.CalculateUncertaintyButtonVisible(MeasurementBatch.MeasurementSets.Any(item => item.DisplayMu));
            SandboxButtonVisible              = MeasurementInterfaceUtil.SandboxButtonVisible(MeasurementBatch?.SandboxCondition?.Id);
            // Both buttons are enabled only for a commenced batch, matching the rule in their
            // property comments.
            SandboxButtonEnabled              = MeasurementBatch.IsCommenced;
            CalculateUncertaintyButtonEnabled = MeasurementBatch.IsCommenced;

            // The two lists are filled side by side, so each task's position matches its view
            // model's position.
            var setViewModels = new List<MeasurementSetViewModel>();
            var tasks         = new List<Task>();

            //Load Data
            if (MeasurementBatch.MeasurementSets != null)
            {
                foreach (var set in MeasurementBatch.MeasurementSets)
                {
                    var data = new MeasurementSetViewNavigationModel
                               {
                                   MeasurementSetModel       = set,
                                   MeasurementBatchModel     = MeasurementBatch,
                                   DisplayAssetPriorityModel = OrderItemInfoViewModel.DisplayAssetPriorityModel
                               };

                    var viewModel = new MeasurementSetViewModel();

                    setViewModels.Add(viewModel);
                    // Set view models are initialised concurrently. The collection order still
                    // follows MeasurementSets because each view model is added before its task
                    // runs.
                    tasks.Add(viewModel.InitializeAsync(data));
                }

                // Awaiting Task.WhenAll waits for every set to finish initialising and rethrows if
                // any of them fails. A failing set therefore stops the load before the new
                // collection is assigned.
                await Task.WhenAll(tasks);
            }

            // A new collection is assigned in one step so the view re-renders once, after all sets
            // are ready.
            MeasurementSetViewModel = setViewModels.ToObservableCollection();

            //Update BatchViews for UI
            if (BatchViews != null)
            {
                // Example: views for batches 5 and 7, and the current batch 7 has a new result.
                // View 5 is skipped by its id and view 7 is updated; a second load with the same
                // result skips view 7 as well.
                foreach (var view in BatchViews)
                {
                    // Only the view for this batch is touched, and only when its result differs.
                    // This avoids raising change notifications for unchanged views.
                    if (view.MeasurementBatchId != MeasurementBatch.Id || view.BatchResult == MeasurementBatch.BatchResult) continue;

                    view.BatchResult = MeasurementBatch.BatchResult;
                }
            }
        }

        /// <summary>
        /// ObservableCollection does not overload ==, so the setter compares references. A new
        /// collection with the same items still raises PropertyChanged, which is what the data-only
        /// toggle relies on.
        /// </summary>
        public ObservableCollection<MeasurementSetViewModel> MeasurementSetViewModel
        {
            get => _measurementSetViewModel;
            set
            {
                if (value == _measurementSetViewModel)
                {
                    return;
                }

                _measurementSetViewModel = value;
                OnPropertyChanged(nameof(MeasurementSetViewModel));
            }
        }

        /// <summary>
        /// Opens the specification form for the current batch, passing MeasurementBatch.Id both as
        /// the batch id and as the selected batch id.
        /// </summary>
        public SydabexCommand ShowSpecificationPageCommand
        {
            get { return _showSpecificationPageCommand ?? (_showSpecificationPageCommand = new SydabexCommand(async () =>
                                                                                                             {
                                                                                                                 await ExecuteAsync(async () => { await ShowSpecificationPageCommandAsync(MeasurementBatch.Id, ServiceOrderItemId); });
                                                                                                             })); }
        }

        /// <summary>
        /// Takes the ids as parameters, but reads BatchType and the asset priority model from this
        /// form.
        /// </summary>
        private async Task ShowSpecificationPageCommandAsync(int measurementBatchId, int serviceOrderItemId)
        {
             var data = new SpecificationFormViewNavigationModel
                        {
                            ServiceOrderItemId        = serviceOrderItemId,
                            MeasurementBatchId        = measurementBatchId,
                            BatchType                 = BatchType,
                            SelectedBatchId           = measurementBatchId,
                            DisplayAssetPriorityModel = OrderItemInfoViewModel.DisplayAssetPriorityModel
                        };

            // The specification page replaces this one in navigation history. Returning to it
            // happens through the SpecificationUpdated reload.
            await NavigationService.NavigateWithoutHistoryAsync<SpecificationFormViewModel>(data);
        }

        /// <summary>
        /// Only opens the copy-options popup. The copy itself runs later, when
        /// CopyFromAsFoundConfirmed reaches the handler that Subscribe registers for as-left forms.
        /// </summary>
        public SydabexCommand CopyFromAsFoundCommand
        {
            get { return _copyFromAsFoundCommand ?? (_copyFromAsFoundCommand = new SydabexCommand(async () =>
                                                                                                 {
                                                                                                     await ExecuteAsync(async () =>
                                                                                                                        {
                                                                                                                            var data = new CopyFromAsFoundPopupNavigationModel
                                                                                                                                       {
                                                                                                                                           ServiceOrderItemId = ServiceOrderItemId
                                                                                                                                       };

                                                                                                                            await NavigationService.PushPopupAsync<CopyFromAsFoundPopupViewModel>(data);
                                                                                                                        });
                                                                                                 })); }
        }

        /// <summary>
        /// Copies as-found data into a new as-left batch. It looks up the as-found batch of this
        /// order item, asks the init service to clone it against the current as-left batch with the
        /// chosen options, then repoints BatchViews and this form at the returned id and reloads.
        /// </summary>
        private async Task CopyAsFoundAsync(CloneAsFoundModel model)
        {
            //find the measurementBatchId of the measurementBatch of as found
            var asFoundMeasurementBatchId = await DependencyResolver.Resolve<IMeasurementBatchService>()
                                                                    .GetMeasurementBatchIdByServiceOrderItemAsync(ServiceOrderItemId, MeasurementBatchType.AsFound);

            // AsLeftMeasurementBatchId is the batch currently shown, read before any id is
            // changed.
            var descriptor = new MeasurementCommon.Service.Descriptors.CloneAsFoundDescriptor
                             {
                                 AsFoundMeasurementBatchId = asFoundMeasurementBatchId,
                                 AsLeftMeasurementBatchId  = MeasurementBatch.Id,
                                 CopyCustomFields          = model.CopyCustomFields,
                                 CopyData                  = model.CopyData,
                                 CopySpecifications        = model.CopySpecifications
                             };

            // The views are repointed before MeasurementBatch.Id changes, because their match uses
            // the old id; changing Id first would leave every view on the old batch. Example:
            // as-left batch 12 clones to 30, so views with id 12 become 30, and then the model,
            // the field and the reload all use 30.
            var newMeasurementBatchId = await DependencyResolver.Resolve<IMeasurementInitService>().CloneAsFoundAsync(descriptor);

            //Update MeasurementBatchViews

            foreach (var batchView in BatchViews)
            {
                // Only views pointing at the batch that was just cloned over are repointed to the
                // id returned by the clone.
                if (batchView.MeasurementBatchId != MeasurementBatch.Id) continue;
                
                // Assign the new measurementBatchId which is created after DB operation is successful.
                batchView.MeasurementBatchId = newMeasurementBatchId;
            }

            // Both the data model id and _measurementBatchId are updated.
            // LoadMeasurementCommandAsync reads _measurementBatchId, so without this the reload
            // would fetch the old batch.
            MeasurementBatch.Id = newMeasurementBatchId;
            _measurementBatchId     = newMeasurementBatchId;

            UnsubscribeMeasurementSetAndRelated();
            await LoadMeasurementCommandAsync();
        }

        /// <summary>
        /// Only unsubscribes the set view models. They stay in the collection until the next
        /// assignment replaces it, and their Cleanup runs only from this form's Cleanup.
        /// </summary>
        private void UnsubscribeMeasurementSetAndRelated()
        {
            //Avoid memory leak
            foreach (var setViewModel in MeasurementSetViewModel)
            {
                // Each set view model holds its own subscriptions and must release them before it
                // is discarded.
                setViewModel.UnSubscribe();
            }
        }

        /// <summary>
        /// Public so that other code can set the flag while keeping IsOverlayVisible in step;
        /// writing IsOverlayAsFoundData directly on the batch would skip that recomputation.
        /// Example: as-found false and last-service true still gives a visible overlay.
        /// </summary>
        public void SetOverlayAsFoundDataValue(bool isOverlayAsFoundData)
        {
            MeasurementBatch.IsOverlayAsFoundData = isOverlayAsFoundData;
            // The overlay is visible whenever either overlay flag is set. Both setters recompute
            // it so it never lags behind.
            MeasurementBatch.IsOverlayVisible     = MeasurementBatch.IsOverlayAsFoundData ||
                                                   MeasurementBatch.IsOverlayLastServiceData;
        }
        
        /// <summary>
        /// Example: clearing last-service while as-found is true keeps IsOverlayVisible true.
        /// Clearing it while as-found is false hides the overlay.
        /// </summary>
        public void SetOverlayLastServiceDataValue(bool isOverlayLastServiceData)
        {
            MeasurementBatch.IsOverlayLastServiceData = isOverlayLastServiceData;
            // Kept the same as in SetOverlayAsFoundDataValue, so either setter leaves the
            // visibility flag consistent.
            MeasurementBatch.IsOverlayVisible         = MeasurementBatch.IsOverlayAsFoundData ||
                                                  MeasurementBatch.IsOverlayLastServiceData;
        }
    }
}
