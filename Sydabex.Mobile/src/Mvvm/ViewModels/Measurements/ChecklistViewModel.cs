/*
 * Drives the checklist page for one service order item, keeping a MeasurementChecklistModel in
 * step with the server through commands the page binds to. InitializeAsync loads the checklist,
 * builds the as-found and as-left task code pick lists, and sets up the item info panel. Most
 * commands follow one pattern inside ExecuteAsync: remember the work status, run one model update,
 * persist the checklist with UpdateChecklistAsync, then send WorkStatusUpdated only if the status
 * changed. MessagingCenter handlers registered in Subscribe react to batch deletions, not-taken
 * results, service level changes and item changes, and UnSubscribe must remove them with the same
 * keys and type arguments.
 */
using GalaSoft.MvvmLight.Views;
using Newtonsoft.Json;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Exceptions;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models;
using Sydabex.Data.Views.OrderItems;
using Sydabex.Data.Views.OrderItems.OrderItemTasks;
using Sydabex.Data.Views.Orders.Items;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Helpers;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Services.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Localization.Properties;
using Xamarin.Forms;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.Orders.Interfaces;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements
{
    /// <summary>
    /// Commands are created lazily on first read and cached in the fields below, so each binding
    /// always gets the same instance and CanExecute refreshes reach it.
    /// </summary>
    public sealed class ChecklistViewModel : BaseMeasurementsViewModel
    {
        /// <summary>
        /// Backing field for Model; the ServiceLevelUpdated handler uses it directly, other code
        /// goes through the property.
        /// </summary>
        private MeasurementChecklistModel _model;

        /// <summary>
        /// Cached command instances; CommenceWorkCommand calls ChangeCanExecute on three of them
        /// through ?. because they stay null until their property is first read.
        /// </summary>
        private SydabexCommand _serviceCommentsUpdateCommand;
        private SydabexCommand _privateCommentsUpdateCommand;
        private SydabexCommand _serviceAsFoundCheckUpdateCommand;
        private SydabexCommand _serviceAsLeftCheckUpdateCommand;
        private SydabexCommand _editModeCommand;
        private SydabexCommand _isLimitedCalibrationUpdateCommand;
        private SydabexCommand _commenceWorkCommand;

        /// <summary>
        /// Cached commands that take the task row they act on as their parameter.
        /// </summary>
        private Command<MeasurementChecklistTaskDetailViewModel> _removeOrderItemTaskCommand;
        private Command<MeasurementChecklistTaskDetailViewModel> _addOrderItemTaskCommand;
        private Command<MeasurementChecklistTaskDetailViewModel> _showAsLeftTaskCodesCommand;
        private Command<MeasurementChecklistTaskDetailViewModel> _showAsFoundTaskCodesCommand;
        private Command<MeasurementChecklistTaskDetailViewModel> _asFoundDetailsChangedCommand;
        private Command<MeasurementChecklistTaskDetailViewModel> _asLeftDetailsChangedCommand;
        private Command<MeasurementChecklistTaskDetailViewModel> _openDocumentCommand;

        /// <summary>
        /// Two pairs of parallel arrays filled by BuildTaskCodesListAsync: the Codes array holds
        /// what gets appended to a task's details, the Names array holds "code - name" strings for
        /// the action sheet, and the same index links the two.
        /// </summary>
        private string[] _serviceOrderItemAsFoundTaskCodes;
        private string[] _serviceOrderItemAsFoundTaskCodeNames;
        private string[] _serviceOrderItemAsLeftTaskCodes;
        private string[] _serviceOrderItemAsLeftTaskCodeNames;
        private SydabexCommand _changeServiceLevelCommand;
        /// <summary>
        /// Set from the task notes view; when true, BuildTaskCodesListAsync leaves the code arrays
        /// untouched.
        /// </summary>
        private bool _hideAsFoundAsLeftNotes;

        /// <summary>
        /// Runs the base cleanup first, then disposes the model; ?. allows for Model having been
        /// set to null.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            
            Model?.Dispose();
        }

        /// <summary>
        /// Raises change notice on every set, even if the value is the same.
        /// </summary>
        public bool HideAsFoundAsLeftNotes
        {
            get => _hideAsFoundAsLeftNotes;
            set
            {
                _hideAsFoundAsLeftNotes = value;
                OnPropertyChanged(nameof(HideAsFoundAsLeftNotes));
            }
        }

        /// <summary>
        /// Model is created here, before InitializeAsync, so bindings and message handlers never
        /// see a null Model during loading.
        /// </summary>
        public ChecklistViewModel()
        {
            Model = new MeasurementChecklistModel();
        }

        /// <summary>
        /// Order matters: the item id must be set on the model before loading, task codes are built
        /// after the checklist, and base.InitializeAsync runs last once all state is ready.
        /// </summary>
        public override async Task InitializeAsync(NavigationServices.INavigationData navigationData)
        {
            // Initializations
            var checklistViewNavigationModel = navigationData.GetDataOfType<ChecklistViewNavigationModel>();
            // Copied into the view model first because BuildTaskCodesListAsync, the commands and
            // the info panel all read ServiceOrderItemId rather than the model's copy.
            ServiceOrderItemId = checklistViewNavigationModel.ServiceOrderItemId;

            CurrentMeasurementViewPage = MeasurementViewPage.Checklist;
            // LoadChecklistDataAsync below works from the model's own id, so it has to be set
            // before that call.
            Model.ServiceOrderItemId = ServiceOrderItemId;

            // The load runs inside ExecuteAsync with showShadowAnimation set to false; task codes
            // are built outside that wrapper.
            await ExecuteAsync(async () =>
            {
                await Model.LoadChecklistDataAsync();
            }, showShadowAnimation: false);

            // Builds the as-found and as-left pick lists used by ShowAsFoundTaskCodesCommand and
            // ShowAsLeftTaskCodesCommand.
            await BuildTaskCodesListAsync();

            // The info panel gets its own view model for the same item and passes on the priority
            // display setting from the incoming navigation data.
            var navigationModel = new OrderItemInfoViewNavigationModel
            {
                ServiceOrderItemId = ServiceOrderItemId,
                DisplayAssetPriorityModel = checklistViewNavigationModel.DisplayAssetPriorityModel,
            };

            OrderItemInfoViewModel = new OrderItemInfoViewModel();
            await OrderItemInfoViewModel.InitializeAsync(navigationModel);

            // Called after the item-specific setup above.
            await base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Fills the four task code arrays in one of three ways: not at all when notes are hidden,
        /// from the item's custom JSON notes when OverrideDefaultNotes is set, or otherwise from
        /// the two task code enums with localized texts.
        /// </summary>
        private async Task BuildTaskCodesListAsync()
        {
            var taskNotesView = await DependencyResolver.Resolve<IOrderItemService>().GetTaskNotesViewAsync(ServiceOrderItemId);
            // The property setter raises change notice so the page can hide the notes controls.
            HideAsFoundAsLeftNotes = taskNotesView.HideAsFoundAsLeftNotes;

            // Returning here keeps the arrays as they were, null on first load.
            if (HideAsFoundAsLeftNotes)
                return;

            // Custom notes replace the built-in enum codes completely; the method returns at the
            // end of this branch without touching the default lists.
            if (taskNotesView.OverrideDefaultNotes)
            {
                // Coalesce swaps a null JSON value for an empty string before parsing; the result
                // may still be null, which is why the list is read through ?. below.
                var list = JsonConvert.DeserializeObject<List<CustomAsFoundAsLeftNote>>(taskNotesView?.CustomAsFoundAsLeftNotes.Coalesce(string.Empty));

                // Keeps only as-found entries and pairs abbreviation with description; for an
                // entry with abbreviation "A" and description "Alpha" the code is "A" and the
                // display name "A - Alpha".
                var asFoundList = list?.Where(item => item.Type == MeasurementBatchType.AsFound).Select(item => (item.Abbreviation, item.Description)).ToList();

                // Arrays are replaced only when at least one entry of this type exists, so an
                // as-found type with no entries leaves its arrays at their earlier values.
                if (asFoundList != null && asFoundList.Any())
                {
                    _serviceOrderItemAsFoundTaskCodes = asFoundList.Select(item => item.Item1).ToArray();
                    _serviceOrderItemAsFoundTaskCodeNames = asFoundList?.Select(item => item.Item1 + " - " + item.Item2).ToArray();
                }

                // Same split for as-left entries, filling the as-left pair of arrays independently
                // of the as-found result.
                var asLeftList = list?.Where(item => item.Type == MeasurementBatchType.AsLeft).Select(item => (item.Abbreviation, item.Description)).ToList();

                if (asLeftList != null && asLeftList.Any())
                {
                    _serviceOrderItemAsLeftTaskCodes = asLeftList.Select(item => item.Item1).ToArray();

                    _serviceOrderItemAsLeftTaskCodeNames = asLeftList.Select(item => item.Item1 + " - " + item.Item2).ToArray();
                }

                return;
            }

            // Default path: every name of the as-found enum becomes a lookup key; enum order sets
            // the order shown in the action sheet.
            var asFoundTaskCodes = Enum.GetValues(typeof(ServiceOrderItemAsFoundTaskCode)).Cast<ServiceOrderItemAsFoundTaskCode>().Select(item => (item.ToString())).ToList();

            // One TranslateExtension is reused for every lookup by changing Text before each
            // ProvideValue call.
            var asFoundTaskCodesValues = new TranslateExtension();

            var asFoundTaskCodeList = new List<string>();
            var asFoundTaskCodeNamesList = new List<string>();

            // For each enum name two resource keys are looked up, one for the short code and one
            // for the name; the code goes into the codes list and "code - name" into the names
            // list, keeping both at the same index.
            foreach (var value in asFoundTaskCodes)
            {
                asFoundTaskCodesValues.Text = $"Sydabex_OrderLightTaskCode_{value}";
                var code = (string)asFoundTaskCodesValues.ProvideValue(null);
                asFoundTaskCodeList.Add(code);

                asFoundTaskCodesValues.Text = $"Sydabex_OrderLightTaskName_{value}";
                var name = (string)asFoundTaskCodesValues.ProvideValue(null);
                asFoundTaskCodeNamesList.Add($"{code} - {name}");
            }

            // ToArray copies the lists into new arrays, so clearing the lists next leaves these
            // arrays intact.
            _serviceOrderItemAsFoundTaskCodes = asFoundTaskCodeList.ToArray();
            _serviceOrderItemAsFoundTaskCodeNames = asFoundTaskCodeNamesList.ToArray();

            // The two lists are emptied and reused for the as-left pass instead of making new
            // ones.
            asFoundTaskCodeNamesList.Clear();
            asFoundTaskCodeList.Clear();

            // As-left codes come from a different enum, ServiceOrderItemTaskCode, but use the same
            // resource key patterns.
            var asLeftTaskCodes = Enum.GetValues(typeof(ServiceOrderItemTaskCode)).Cast<ServiceOrderItemTaskCode>().Select(item => (item.ToString())).ToList();

            foreach (var value in asLeftTaskCodes)
            {
                asFoundTaskCodesValues.Text = $"Sydabex_OrderLightTaskCode_{value}";
                var code = (string)asFoundTaskCodesValues.ProvideValue(null);
                asFoundTaskCodeList.Add(code);

                asFoundTaskCodesValues.Text = $"Sydabex_OrderLightTaskName_{value}";
                var name = (string)asFoundTaskCodesValues.ProvideValue(null);
                asFoundTaskCodeNamesList.Add($"{code} - {name}");
            }

            // Despite the as-found variable names, these lists now hold only the as-left entries
            // because they were cleared above.
            _serviceOrderItemAsLeftTaskCodes = asFoundTaskCodeList.ToArray();
            _serviceOrderItemAsLeftTaskCodeNames = asFoundTaskCodeNamesList.ToArray();

        }

        /// <summary>
        /// Raises change notice under the literal name "Model"; CommenceWorkCommand also raises it
        /// by hand after changing a value inside the model.
        /// </summary>
        public MeasurementChecklistModel Model
        {
            get => _model;
            set
            {
                _model = value;
                OnPropertyChanged("Model");
            }
        }

        /// <summary>
        /// Registers four message handlers keyed by the enum name in "G" format; each one must have
        /// a matching Unsubscribe in UnSubscribe with the same sender and argument types.
        /// </summary>
        public override void Subscribe()
        {
            // On a DeleteBatch message the text sent is added to the service comments on a new
            // line, saved, and an OrderItemInfoUpdated message with a null argument is sent
            // afterwards.
            MessagingCenter.Subscribe<BaseViewModel, string>(this, MessagingEnum.DeleteBatch.ToString("G"), async (sender, argument) =>
            {
                // With comments "X" and argument "Y", ServiceComments becomes "X", a newline, then
                // "Y"; the append runs before the save, so the new text is part of what
                // UpdateChecklistAsync writes.
                Model.ServiceComments += System.Environment.NewLine + argument;

                await ExecuteAsync(async () =>
                {
                    await Model.UpdateChecklistAsync();
                }, showShadowAnimation: false);

                // Sent after the save has been awaited, so listeners that reload see the updated
                // comments.
                MessagingCenter.Send<BaseViewModel, object>(this, MessagingEnum.OrderItemInfoUpdated.ToString("G"), null);
            });

            // The argument is a tuple of item id and not-taken result; the handler reads only the
            // result and the model's own id.
            MessagingCenter.Subscribe<BaseViewModel, (int serviceOrderItemId, MeasurementNotTakenResult notTaken)>(this, MessagingEnum.MeasurementNotTakenUpdated.ToString("G"), async (sender, notTaken) =>
            {
                // Acts only when the result is NotLimited and the model has a non-zero item id, so
                // a message that arrives before InitializeAsync has set the id changes nothing.
                if ((notTaken.notTaken == MeasurementNotTakenResult.NotLimited) && (Model.ServiceOrderItemId != 0))
                {
                    // Set before the updates so UpdateIsLimitedAsync sends the new value; the flag
                    // is saved first, then the whole checklist.
                    Model.IsLimited = true;

                    await ExecuteAsync(async () =>
                    {
                        await Model.UpdateIsLimitedAsync();
                        await Model.UpdateChecklistAsync();
                    }, false, true);
                }
            });

            // After a service level change the checklist is cleared and loaded again, the info
            // panel's status level data is reloaded, the page is initialized again through Init,
            // and the back stack is trimmed, all in that order.
            MessagingCenter.Subscribe<BaseViewModel, object>(this, MessagingEnum.ServiceLevelUpdated.ToString("G"), async (sender, argument) =>
            {
                await ExecuteAsync(async () =>
                {
                    // Clearing before the reload means data from the old service level is not
                    // mixed with the new load.
                    _model.ClearChecklistModel();
                    await _model.LoadChecklistDataAsync();

                    await OrderItemInfoViewModel.Model.LoadStatusLevelInfoAsync(Model.ServiceOrderItemId);

                    // Init gets fresh navigation data holding only the item id, without the
                    // priority setting from the first navigation.
                    await Init(new BaseOrderItemNavigationData { ServiceOrderItemId = ServiceOrderItemId });
                    await NavigationService.RemoveBackStackAsync();
                }, showShadowAnimation: false);
            });

            // Refreshes the work status from the fulfilment info view when the item changes
            // elsewhere.
            MessagingCenter.Subscribe<BaseViewModel>(this, MessagingEnum.ServiceOrderItemChanged.ToString("G"), async (sender) =>
            {
                await ExecuteAsync(async () =>
                {
                    var fulfilmentOrderItemInfo = await DependencyResolver.Resolve<IOrderItemService>().GetFulfilmentOrderItemInfoViewViewAsync(ServiceOrderItemId);
                    // The status counts as locked only when it equals WorkStatus.Conflict; any
                    // other value unlocks it.
                    IsWorkStatusLocked = fulfilmentOrderItemInfo.WorkStatus == WorkStatus.Conflict;
                    Model.ServiceOrderItemStatus = fulfilmentOrderItemInfo.WorkStatus;
                });
            });

            // Base subscriptions are registered after this page's own.
            base.Subscribe();
        }

        /// <summary>
        /// MessagingCenter finds a subscription by sender type, argument type and message name, so
        /// each line here mirrors one Subscribe call.
        /// </summary>
        public override void UnSubscribe()
        {
            // The tuple here has no element names while Subscribe uses named ones; tuple names are
            // not part of the runtime type, so the two still match.
            MessagingCenter.Unsubscribe<BaseViewModel, (int, MeasurementNotTakenResult)>(this, MessagingEnum.MeasurementNotTakenUpdated.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, string>(this, MessagingEnum.DeleteBatch.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, object>(this, MessagingEnum.ServiceLevelUpdated.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel>(this, MessagingEnum.ServiceOrderItemChanged.ToString("G"));

            base.UnSubscribe();
        }

        /// <summary>
        /// Toggles edit mode and works out task visibility from the new value.
        /// </summary>
        public SydabexCommand EditModeCommand => _editModeCommand ?? (_editModeCommand = new SydabexCommand(() =>
        {
            Model.OrderItemTasksEditMode = !Model.OrderItemTasksEditMode;
            // Tasks show while editing, and outside edit mode only when TaskDetailViews is not
            // empty; with edit mode just turned off and no tasks, the section is hidden.
            Model.IsTasksVisible = Model.OrderItemTasksEditMode || !Model.TaskDetailViews.Empty();
        }));

        /// <summary>
        /// Adds the given task row for this item on the server, then reloads the whole checklist so
        /// the list shows the server's state.
        /// </summary>
        public Command<MeasurementChecklistTaskDetailViewModel> AddOrderItemTaskCommand => _addOrderItemTaskCommand ?? (_addOrderItemTaskCommand = new Command<MeasurementChecklistTaskDetailViewModel>(async view =>
        {
            await ExecuteAsync(async () =>
            {
                await _model.AddOrderItemTaskAsync(view, ServiceOrderItemId);
                await Model.LoadChecklistDataAsync();
            });
        }));

        /// <summary>
        /// Deletes by the row's Id and reloads the checklist afterwards.
        /// </summary>
        public Command<MeasurementChecklistTaskDetailViewModel> RemoveOrderItemTaskCommand => _removeOrderItemTaskCommand ?? (_removeOrderItemTaskCommand = new Command<MeasurementChecklistTaskDetailViewModel>(async item =>
        {
            await ExecuteAsync(async () =>
            {
                // A null parameter ends the action inside ExecuteAsync, before any server call.
                if (item == null) return;
                await _model.DeleteOrderItemTaskAsync(item.Id);
                await Model.LoadChecklistDataAsync();
            });
        }));

        /// <summary>
        /// Saves service comments and then the checklist; the work status read before the save lets
        /// UpdateOrderItemInfo tell whether the save changed it.
        /// </summary>
        public SydabexCommand SeviceCommentsUpdateCommand => _serviceCommentsUpdateCommand ?? (_serviceCommentsUpdateCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                // Must be read before the updates; reading it afterwards would always match and no
                // WorkStatusUpdated message would be sent.
                var workStatusBeforeUpdate = Model.WorkStatus;
                await Model.UpdateServiceCommentsAsync();
                await Model.UpdateChecklistAsync();
                // Compares the earlier status with the model's status after the updates.
                UpdateOrderItemInfo(workStatusBeforeUpdate);
            });
        }));

        /// <summary>
        /// Same sequence as the service comments command, but for private comments.
        /// </summary>
        public SydabexCommand PrivateCommentsUpdateCommand => _privateCommentsUpdateCommand ?? (_privateCommentsUpdateCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                var workStatusBeforeUpdate = Model.WorkStatus;
                await Model.UpdatePrivateCommentsAsync();
                await Model.UpdateChecklistAsync();
                UpdateOrderItemInfo(workStatusBeforeUpdate);
            });
        }));

        /// <summary>
        /// Besides the usual update and status check, this command also refreshes
        /// ChecklistResultStatus, since the as-found check state feeds that result.
        /// </summary>
        public SydabexCommand ServiceAsFoundCheckUpdateCommand => _serviceAsFoundCheckUpdateCommand ?? (_serviceAsFoundCheckUpdateCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                var workStatusBeforeUpdate = Model.WorkStatus;
                await Model.UpdateAsFoundCheckStatusAsync();
                await Model.UpdateChecklistAsync();
                UpdateOrderItemInfo(workStatusBeforeUpdate);
                // Recomputed last, after the checklist has been saved.
                ChecklistResultStatus = await GetChecklistResultStatusAsync();
            });
        }));

        /// <summary>
        /// Same as the as-found command but for the as-left check state.
        /// </summary>
        public SydabexCommand ServiceAsLeftCheckUpdateCommand => _serviceAsLeftCheckUpdateCommand ?? (_serviceAsLeftCheckUpdateCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                var workStatusBeforeUpdate = Model.WorkStatus;
                await Model.UpdateAsLeftCheckStatusAsync();
                await Model.UpdateChecklistAsync();
                UpdateOrderItemInfo(workStatusBeforeUpdate);
                ChecklistResultStatus = await GetChecklistResultStatusAsync();
            });
        }));

        /// <summary>
        /// Can run only while Model.IsCommenced is true; CommenceWorkCommand calls ChangeCanExecute
        /// so the button enables once work starts.
        /// </summary>
        public SydabexCommand IsLimitedCalibrationUpdateCommand => _isLimitedCalibrationUpdateCommand
                                                          ?? (_isLimitedCalibrationUpdateCommand = new SydabexCommand(async () =>
                                                          {
                                                              await ExecuteAsync(async () =>
                                                              {
                                                                  var workStatusBeforeUpdate = Model.WorkStatus;
                                                                  // Flipped locally first so UpdateIsLimitedAsync
                                                                  // saves the new value.
                                                                  Model.IsLimited = !Model.IsLimited;
                                                                  await Model.UpdateIsLimitedAsync();
                                                                  await Model.UpdateChecklistAsync();
                                                                  UpdateOrderItemInfo(workStatusBeforeUpdate);
                                                              });
                                                          }, () => Model.IsCommenced));

        /// <summary>
        /// Opens the change-service-level popup for this item; reloading after a change happens in
        /// the ServiceLevelUpdated handler registered in Subscribe.
        /// </summary>
        public SydabexCommand ChangeServiceLevelCommand => _changeServiceLevelCommand
                                                          ?? (_changeServiceLevelCommand = new SydabexCommand(async () =>
                                                          {
                                                              await ExecuteAsync(async () =>
                                                              {
                                                                  var navigation = new ChangeServiceLevelPopupViewNavigationModel()
                                                                  {
                                                                      ServiceOrderItemId = ServiceOrderItemId,
                                                                  };

                                                                  await NavigationService.PushPopupAsync<ChangeServiceLevelPopupViewModel>(navigation);
                                                              });
                                                          }));

        /// <summary>
        /// Assigns the current employee to the item, then marks the model as commenced and
        /// refreshes the commands whose CanExecute depends on that.
        /// </summary>
        public SydabexCommand CommenceWorkCommand => _commenceWorkCommand ?? (_commenceWorkCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                await Model.AssignCurrentEmployeeAsync(ServiceOrderItemId);

                Model.IsCommenced = true;
                // IsCommenced is set on the model object itself, so change notice for Model is
                // raised to make bindings read it again.
                OnPropertyChanged(nameof(Model));
                // Commands not yet created need no refresh; when they are first built they read
                // IsCommenced directly.
                _isLimitedCalibrationUpdateCommand?.ChangeCanExecute();
                _showAsFoundTaskCodesCommand?.ChangeCanExecute();
                _showAsLeftTaskCodesCommand?.ChangeCanExecute();
            });
        }));

        /// <summary>
        /// Shows the as-found display names in an action sheet and appends the matching short code
        /// to the row's as-found details; enabled only once work has started.
        /// </summary>
        public Command<MeasurementChecklistTaskDetailViewModel> ShowAsFoundTaskCodesCommand => _showAsFoundTaskCodesCommand ?? (_showAsFoundTaskCodesCommand
                                                                                                   = new Command<MeasurementChecklistTaskDetailViewModel>(async (taskDetailView) =>
                                                                                                   {
                                                                                                       await ExecuteAsync(async () =>
                                                                                                       {
                                                                                                           // The action sheet has a Cancel button and no
                                                                                                           // destructive button; it returns the text of the
                                                                                                           // tapped choice.
                                                                                                           var asFoundText = await NavigationService.DisplayActionSheet(null, Resources.Common_Cancel, null,
                                                                          _serviceOrderItemAsFoundTaskCodeNames);
                                                                                                           // Finds the choice by exact text; Cancel or any text
                                                                                                           // not in the names array gives -1.
                                                                                                           var index = Array.FindIndex(_serviceOrderItemAsFoundTaskCodeNames, (s) =>
                                                                                                           {
                                                                                                               return s == asFoundText;
                                                                                                           });

                                                                                                           // -1 means nothing was chosen, so the details stay
                                                                                                           // unchanged.
                                                                                                           if (index == -1)
                                                                                                           {
                                                                                                               return;
                                                                                                           }

                                                                                                           // The code at the same index is added after a space:
                                                                                                           // details "ok" plus code "A" gives "ok A", and empty
                                                                                                           // details give " A".
                                                                                                           var details = $"{taskDetailView.AsFoundDetails} {_serviceOrderItemAsFoundTaskCodes[index]}";
                                                                                                           // For a row with Id 0 the text is only set on the
                                                                                                           // row; no OrderItemTaskDetailsAsync or checklist
                                                                                                           // save is made.
                                                                                                           if (taskDetailView.Id == 0)
                                                                                                           {
                                                                                                               taskDetailView.AsFoundDetails = details;
                                                                                                               return;
                                                                                                           }

                                                                                                           // Saves the new details with false on the as-found
                                                                                                           // path (the as-left path passes true), then updates
                                                                                                           // the row and saves the checklist.
                                                                                                           await Model.OrderItemTaskDetailsAsync(taskDetailView.Id, details, false);
                                                                                                           taskDetailView.AsFoundDetails = details;
                                                                                                           await Model.UpdateChecklistAsync();
                                                                                                       });
                                                                                                   }, (_) => Model.IsCommenced));

        /// <summary>
        /// Mirror of ShowAsFoundTaskCodesCommand using the as-left arrays and AsLeftDetails.
        /// </summary>
        public Command<MeasurementChecklistTaskDetailViewModel> ShowAsLeftTaskCodesCommand => _showAsLeftTaskCodesCommand ?? (_showAsLeftTaskCodesCommand
                                                                                                   = new Command<MeasurementChecklistTaskDetailViewModel>(async (taskDetailView) =>
                                                                                                   {
                                                                                                       await ExecuteAsync(async () =>
                                                                                                       {
                                                                                                           var asLeftText = await NavigationService.DisplayActionSheet(null, Resources.Common_Cancel, null, _serviceOrderItemAsLeftTaskCodeNames);
                                                                                                           var index = Array.FindIndex(_serviceOrderItemAsLeftTaskCodeNames, (s) =>
                                                                                                           {
                                                                                                               return s == asLeftText;
                                                                                                           });

                                                                                                           if (index == -1)
                                                                                                           {
                                                                                                               return;
                                                                                                           }

                                                                                                           // Same append rule: the as-left code at the chosen
                                                                                                           // index goes after a space on the existing as-left
                                                                                                           // details.
                                                                                                           var details = $"{taskDetailView.AsLeftDetails} {_serviceOrderItemAsLeftTaskCodes[index]}";
                                                                                                           if (taskDetailView.Id == 0)
                                                                                                           {
                                                                                                               taskDetailView.AsLeftDetails = details;
                                                                                                               return;
                                                                                                           }

                                                                                                           // Passes true, which is what separates this save
                                                                                                           // from the as-found one.
                                                                                                           await Model.OrderItemTaskDetailsAsync(taskDetailView.Id, details, true);
                                                                                                           taskDetailView.AsLeftDetails = details;
                                                                                                           await Model.UpdateChecklistAsync();
                                                                                                       });
                                                                                                   }, (_) => Model.IsCommenced));

        /// <summary>
        /// Saves the row's as-found details as they are now on the row, then saves the checklist;
        /// unlike the pick-list commands it has no Id 0 check and no CanExecute condition.
        /// </summary>
        public Command<MeasurementChecklistTaskDetailViewModel> AsFoundDetailsChangedCommand => _asFoundDetailsChangedCommand ?? (_asFoundDetailsChangedCommand
                                                 = new Command<MeasurementChecklistTaskDetailViewModel>(async (taskDetailView) =>
                                                 {
                                                     await ExecuteAsync(async () =>
                                                     {
                                                         await Model.OrderItemTaskDetailsAsync(taskDetailView.Id, taskDetailView.AsFoundDetails, false);
                                                         await Model.UpdateChecklistAsync();
                                                     });
                                                 }));

        /// <summary>
        /// As-left version of the command above, passing true for the details save.
        /// </summary>
        public Command<MeasurementChecklistTaskDetailViewModel> AsLeftDetailsChangedCommand => _asLeftDetailsChangedCommand ?? (_asLeftDetailsChangedCommand
                                                = new Command<MeasurementChecklistTaskDetailViewModel>(async (taskDetailView) =>
                                                {
                                                    await ExecuteAsync(async () =>
                                                    {
                                                        await Model.OrderItemTaskDetailsAsync(taskDetailView.Id, taskDetailView.AsLeftDetails, true);
                                                        await Model.UpdateChecklistAsync();
                                                    });
                                                }));

        /// <summary>
        /// Opens the row's linked document by its SopId after two checks.
        /// </summary>
        public Command<MeasurementChecklistTaskDetailViewModel> OpenDocumentCommand => _openDocumentCommand ?? (_openDocumentCommand
                                                = new Command<MeasurementChecklistTaskDetailViewModel>(async (taskDetailView) =>
                                                {
                                                    await ExecuteAsync(async () =>
                                                    {
                                                        // A SopId of 0 means no document is linked; an alert
                                                        // naming the row's DocumentNumber is shown and
                                                        // nothing is opened.
                                                        if (taskDetailView.SopId == 0)
                                                        {
                                                            await NavigationService.AlertAsync(string.Format(Resources.Checklist_DocumentNotExist, taskDetailView.DocumentNumber));
                                                            return;
                                                        }

                                                        // Shows an alert when NetworkStatus reports no
                                                        // internet connection.
                                                        if (!NetworkStatus.InternetAvailable())
                                                        {
                                                            await NavigationService.AlertAsync(Resources.Common_PleaseCheckInternetConnection);
                                                        }

                                                        await Model.OpenDocumentAsync(taskDetailView.SopId, taskDetailView.AsLeftDetails, true);
                                                    });
                                                }));

        /// <summary>
        /// Sends WorkStatusUpdated with a null argument only when the model's status differs from
        /// the status passed in; if both are the same, no message goes out.
        /// </summary>
        private void UpdateOrderItemInfo(WorkStatus status)
        {
            if (status == Model.WorkStatus)
                return;

            MessagingCenter.Send<BaseViewModel, object>(this, MessagingEnum.WorkStatusUpdated.ToString("G"), null);
        }
    }
}
