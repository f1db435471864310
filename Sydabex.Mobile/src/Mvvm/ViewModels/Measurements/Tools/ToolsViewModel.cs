/*
 * A view model for the page where the user picks the primary, secondary (additional) or sensor
 * tool of a measurement point. The user can pick from the active tools list, open a tool group and
 * tick several of its tools, or find or enter a tool or reagent by hand. InitializeAsync must run
 * first: it reads ToolsViewNavigationModel, loads any tool already assigned into a form model,
 * fetches the vendor site, restores the selection scopes from Settings and loads the counts and
 * the active tools list. List selections go through SelectToolsCommandAsync and manual forms
 * through UpsertToolCommandAsync, and both finish in GoBackAsync. Date pickers and scope popups
 * report back through the MessagingCenter messages handled in Subscribe. CurrentToolFilter is the
 * shared switch that decides which grid is visible and which form model the date and clear
 * commands edit.
 */
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Data.Views.Tools;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Mobile.Mvvm.DataModels.Tools;
using Sydabex.Mobile.Mvvm.Models.Tools;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Shared.Models.Measurements;
using Sydabex.Localization.Properties;
using Sydabex.Sync.Models;
using MeasurementCommon.Service.Descriptors;
using Sydabex.Core.DependencyInjection;
using Sydabex.Services.Services.BugReport.Interfaces;
using Sydabex.Services.Services.Companies.Interfaces;
using Sydabex.Services.Services.Globalization.Interfaces;
using Sydabex.Services.Services.Orders.Interfaces;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements.Tools
{
    internal class ToolsViewModel : BaseViewModel
    {
        #region Private properties
        /// <summary>
        /// True while the tools of one opened group are shown. The CurrentToolFilter setter resets
        /// it to false, and SelectToolGroupCommand sets it to true after setting the filter.
        /// </summary>
        private bool _isGroupedToolsGridActive;

        /// <summary>
        /// Shared state of the select-all toggle. SelectAllGroupedToolsCommand flips it and copies
        /// the new value onto every grouped tool.
        /// </summary>
        private bool _selectAllGroupedTools;

        /// <summary>
        /// Tool type id passed to every ToolModel list, group and count query and to the asset
        /// search descriptor.
        /// </summary>
        private int? _toolTypeId;

        /// <summary>
        /// Id of the measurement tool already assigned for the current MeasurementToolType, taken
        /// from the navigation data in InitializeAsync. It stays null when nothing is assigned yet.
        /// </summary>
        private int? _mToolId;
        /// <summary>
        /// Copy of _mToolId, set only when the existing tool's type name is "Reagent". In reagent
        /// mode UpsertToolCommandAsync updates this tool when it is set and creates a new one when
        /// it is null.
        /// </summary>
        private int? _reagentToolId;
        /// <summary>
        /// Copy of _mToolId for a non-reagent tool. FindAssetCommandAsync clears it after a
        /// successful search, so saving then takes the create path instead of updating the
        /// previously assigned tool.
        /// </summary>
        private int? _simpleToolId;

        private bool _isSecondaryToolView;

        /// <summary>
        /// Toggled by ToggleMultipleToolSelectEnabledCommand, which copies it into
        /// IsMultipleToolsSelectActive.
        /// </summary>
        private bool _multipleToolSelectEnabled;

        private bool _isMultipleToolsSelectActive;

        /// <summary>
        /// Flips on every SortByAlphabetCommand call. Together with _sortedByColumn it decides
        /// whether the next click on the same column reverses the list or sorts it ascending again.
        /// </summary>
        private bool _isSortedByAlphabet;

        /// <summary>
        /// Alternates between ascending and reversed order for SortToolGroupsCommand.
        /// </summary>
        private bool _isSortedToolsGroups;

        private bool _isPrimaryToolView;

        /// <summary>
        /// True when the measurement point already carries a primary tool with a ToolId. It is set
        /// once in InitializeAsync.
        /// </summary>
        private bool _isPrimaryToolSelected;

        private MeasurementToolType _measurementToolType;

        /// <summary>
        /// Decides which grid is visible and whether the date, clear and save logic works on
        /// ReagentViewModel (EnterReagent) or on MeasurementToolDataModel (any other filter).
        /// </summary>
        private ToolFilter _currentToolFilter;

        /// <summary>
        /// Rule scope chosen in the popup or restored from Settings. The save paths write its
        /// SelectionScope into descriptors and persist it to Settings as the enum name.
        /// </summary>
        private RuleSelectionScopeDataModel _ruleSelectedSelectionScope;

        /// <summary>
        /// Tool scope chosen in the popup or restored from Settings. It is persisted and sent the
        /// same way as the rule scope.
        /// </summary>
        private ToolSelectionScopeDataModel _toolSelectedSelectionScope;
        /// <summary>
        /// Column of the last SortByAlphabetCommand call, used to detect a repeated click on the
        /// same column.
        /// </summary>
        private ToolFilterColumn _sortedByColumn;
        /// <summary>
        /// Form model for the find or enter tool grid. It is replaced with the search result in
        /// FindAssetCommandAsync and emptied in place by ClearMeasurementToolInfoCommand.
        /// </summary>
        private MeasurementToolDataModel _measurementToolDataModel;

        /// <summary>
        /// Form model for reagent entry. It is used instead of MeasurementToolDataModel whenever
        /// the filter is EnterReagent.
        /// </summary>
        private MeasurementToolDataModel _reagentViewModel;

        private ObservableCollection<FulfilmentToolDataModel> _toolsList;

        private ObservableCollection<FulfilmentToolDataModel> _groupedToolsList;

        private List<FulfilmentToolView> _selectedTools;

        /// <summary>
        /// Groups shown in the group grid, loaded by LoadToolGroupsListCommand and reordered by
        /// SortToolGroupsCommand.
        /// </summary>
        private ObservableCollection<FulfilmentToolGroupView> _toolGroupsList;

        /// <summary>
        /// Option lists shown by the scope popups. ComposeSelectionScopeDataModel builds them with
        /// one entry per enum value.
        /// </summary>
        private ObservableCollection<RuleSelectionScopeDataModel> _ruleSelectionScopes;

        private ObservableCollection<ToolSelectionScopeDataModel> _toolSelectionScopes;

        #endregion
        
        #region Commands

        /// <summary>
        /// Backing fields for the command properties below. Each property creates its command on
        /// first access through ??= and returns the same instance afterwards.
        /// </summary>
        private SydabexCommand _loadToolsListCommand;

        private SydabexCommand _loadGroupedToolsListCommand;

        private SydabexCommand _loadToolGroupsListCommand;

        private Command<FulfilmentToolDataModel> _selectionToolCommand ;

        private Command<FulfilmentToolDataModel> _selectToolCommand;

        private SydabexCommand _selectToolsCommand;

        private Command<FulfilmentToolGroupView> _selectToolGroupCommand;

        private Command<string> _changeLastServiceDateCommand;

        private Command<string> _changeNextServiceDateCommand;

        private SydabexCommand _unselectAdditionalToolCommand;

        private SydabexCommand _unassignPrimaryToolAsyncCommand;

        private SydabexCommand _findAssetCommand;

        private SydabexCommand _clearMeasurementToolInfoCommand;

        private SydabexCommand _upsertToolCommand;

        private SydabexCommand _resetEmployeeToolSelectionCommand;

        private SydabexCommand _toggleMultipleToolSelectEnabledCommand;

        private SydabexCommand _sortToolsGroupsCommand;

        private SydabexCommand _openToolSelectionPopupCommand;

        private SydabexCommand _openRuleSelectionPopupCommand;

        private Command<ToolFilterColumn> _sortByAlphabetCommand;

        private SydabexCommand _selectNextServiceDateCommand;

        private SydabexCommand _selectLastServiceDateCommand;

        private SydabexCommand _selectAllGroupedToolsCommand;

        private Command<ToolFilter> _filterToolCommand;

        private SydabexCommand _contactSupportCommand;

        #endregion

        /// <summary>
        /// Performs all data loading and tool changes. InitializeAsync gives it the measurement
        /// point view model, whose Id the change and upsert descriptors read.
        /// </summary>
        private ToolModel Model { get; }

        /// <summary>
        /// Taken from the navigation data and sent as the payload of the ToolSelected message in
        /// GoBackAsync.
        /// </summary>
        private MeasurementBatchType BatchType { get; set; }

        /// <summary>
        /// Used to resolve the vendor site in InitializeAsync and copied into the asset search and
        /// auxiliary tools descriptors.
        /// </summary>
        private int ServiceOrderItemId { get; set; }

        /// <summary>
        /// used to denote whether this view model is the secondary tool view model
        /// and therefore dictates whether primary or secondary tool actions are carried on this page
        /// </summary>
        public bool IsSecondaryToolView
        {
            get => _isSecondaryToolView;
            set
            {
                _isSecondaryToolView = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True only for MeasurementToolType.Basic. InitializeAsync sets it together with
        /// IsSecondaryToolView, so for a sensor both flags are false.
        /// </summary>
        public bool IsPrimaryToolView
        {
            get => _isPrimaryToolView;
            set
            {
                _isPrimaryToolView = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Setting this does not raise IsSingleToolsGridVisible or IsToolGroupsGridVisible. Callers
        /// that change it outside the CurrentToolFilter setter must raise them, as
        /// SelectToolGroupCommand does.
        /// </summary>
        public bool IsGroupedToolsGridActive
        {
            get => _isGroupedToolsGridActive;
            set
            {
                _isGroupedToolsGridActive = value;
                OnPropertyChanged();
            }
        }

        public bool IsMultipleToolsSelectActive
        {
            get => _isMultipleToolsSelectActive;
            set
            {
                _isMultipleToolsSelectActive = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// MeasurementPointViewModel
        /// </summary>
        private MeasurementPointViewModel _measurementPointViewModel;

        public MeasurementPointViewModel MeasurementPointViewModel
        {
            get => _measurementPointViewModel;
            set
            {
                _measurementPointViewModel = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// If this view is a navigation view after selecting and saving multiple selection tools
        /// the MeasurementCheck form and other tools form returns to this view.
        /// </summary>
        public bool ReturnToMeasurementForm { get; set; }

        /// <summary>
        /// The group list is visible only under SubGroupsTool while no group is open. After
        /// SelectToolGroupCommand opens a group this turns false and the grouped tools grid takes
        /// its place.
        /// </summary>
        public bool IsToolGroupsGridVisible => _currentToolFilter == ToolFilter.SubGroupsTool && !IsGroupedToolsGridActive;

        public bool IsFindToolGridVisible => _currentToolFilter == ToolFilter.FindTool;

        public bool IsEnterReagentGridVisible => _currentToolFilter == ToolFilter.EnterReagent;

        /// <summary>
        /// Fallback grid, shown when none of the other grids applies. For example, ActiveTools with
        /// no group open gives true, and SubGroupsTool with a group open gives false.
        /// </summary>
        public bool IsSingleToolsGridVisible => !IsToolGroupsGridVisible && !IsFindToolGridVisible
                                                && !IsEnterReagentGridVisible && !IsGroupedToolsGridActive; 

        /// <summary>
        /// True in both manual modes (find tool and enter reagent), where the user edits a form
        /// instead of picking from a list.
        /// </summary>
        public bool IsManuallyEnteredTool => IsFindToolGridVisible || IsEnterReagentGridVisible;

        /// <summary>
        /// Plain auto-property without change notification. InitializeAsync sets it for Basic,
        /// Additional or Sensor and leaves it null for any other tool type.
        /// </summary>
        public string WindowTitle { get; set; }

        /// <summary>
        /// ToolsList
        /// </summary>
        public ObservableCollection<FulfilmentToolDataModel> ToolsList
        {
            get => _toolsList;
            set
            {
                _toolsList = value;
                OnPropertyChanged();
            }
        }
        public MeasurementToolType MeasurementToolType
        {
            get => _measurementToolType;
            set
            {
                _measurementToolType = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// MeasurementToolViewModel
        /// </summary>
        public MeasurementToolDataModel MeasurementToolDataModel
        {
            get => _measurementToolDataModel;
            set
            {
                _measurementToolDataModel = value;
                OnPropertyChanged();
            }
        }

        public MeasurementToolDataModel ReagentViewModel
        {
            get => _reagentViewModel;
            set
            {
                _reagentViewModel = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// GroupedToolsList
        /// </summary>
        public ObservableCollection<FulfilmentToolDataModel> GroupedToolsList
        {
            get => _groupedToolsList;
            set
            {
                _groupedToolsList = value;
                OnPropertyChanged();
            }
        }

        public bool SelectAllGroupedTools
        {
            get => _selectAllGroupedTools;
            set
            {
                _selectAllGroupedTools = value;
                OnPropertyChanged();
            }
        }

        public bool MultipleToolSelectEnabled
        {
            get => _multipleToolSelectEnabled;
            set
            {
                _multipleToolSelectEnabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// ToolsCountView
        /// </summary>
        private ToolsCountView _toolsCountView;

        /// <summary>
        /// Counts loaded once in InitializeAsync for the tool type, vendor site and measurement
        /// batch.
        /// </summary>
        public ToolsCountView ToolsCountView
        {
            get => _toolsCountView;
            set
            {
                _toolsCountView = value;
                OnPropertyChanged();
            }
        }

        #region Commands implementation

        /// <summary>
        /// Turning multi-select off also clears IsMultipleToolsSelectActive, even when opening a
        /// group had set it.
        /// </summary>
        public SydabexCommand ToggleMultipleToolSelectEnabledCommand => _toggleMultipleToolSelectEnabledCommand ??= new (() =>
        {
            MultipleToolSelectEnabled       = !MultipleToolSelectEnabled;
            IsMultipleToolsSelectActive = MultipleToolSelectEnabled;
        });

        /// <summary>
        /// Passes the current option list to the popup. The user's choice comes back as a
        /// SelectionRuleScopeSelected message, which the Subscribe handler stores in
        /// RuleSelectedSelectionScope.
        /// </summary>
        public SydabexCommand OpenRuleSelectionPopupCommand => _openRuleSelectionPopupCommand ??= new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                RuleSelectionPopupViewNavigationModel navData = new()
                {
                    RuleSelectionScopes = RuleSelectionScopes
                };
                await NavigationService.PushPopupAsync<RuleSelectionPopupViewModel>(navData);
            });
        });

        /// <summary>
        /// The tool scope choice returns the same way, as a SelectionToolScopeSelected message
        /// handled in Subscribe.
        /// </summary>
        public SydabexCommand OpenToolSelectionPopupCommand => _openToolSelectionPopupCommand ??= new SydabexCommand(async ()   =>
        {
            await ExecuteAsync(async () =>
            {
                ToolSelectionPopupViewNavigationModel navData = new()
                {
                    ToolSelectionScopes = ToolSelectionScopes
                };
                await NavigationService.PushPopupAsync<ToolSelectionPopupViewModel>(navData);
            });
        });
        
        public ObservableCollection<RuleSelectionScopeDataModel> RuleSelectionScopes
        {
            get => _ruleSelectionScopes;
            set
            {
                _ruleSelectionScopes = value;
                OnPropertyChanged();
            }
        }
        
        public ObservableCollection<ToolSelectionScopeDataModel> ToolSelectionScopes
        {
            get => _toolSelectionScopes;
            set
            {
                _toolSelectionScopes = value;
                OnPropertyChanged();
            }
        }

        public RuleSelectionScopeDataModel RuleSelectedSelectionScope
        {
            get => _ruleSelectedSelectionScope;
            set
            {
                _ruleSelectedSelectionScope = value;
                OnPropertyChanged();
            }
        }

        public ToolSelectionScopeDataModel ToolSelectedSelectionScope
        {
            get => _toolSelectedSelectionScope;
            set
            {
                _toolSelectedSelectionScope = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// ToolGroupsList
        /// </summary>
        public ObservableCollection<FulfilmentToolGroupView> ToolGroupsList
        {
            get => _toolGroupsList;
            set
            {
                _toolGroupsList = value;
                OnPropertyChanged();
            }
        }

        public List<FulfilmentToolView> SelectedTools
        {
            get => _selectedTools;
            set
            {
                _selectedTools = value;
                OnPropertyChanged();
            }
        }

        private SydabexCommand _cancelToolsCommand;

        #endregion

        /// <summary>
        /// Navigates back directly instead of through GoBackAsync, so neither ToolSelected nor
        /// WorkStatusUpdated is sent and Cleanup does not run.
        /// </summary>
        public SydabexCommand CancelToolsCommand => _cancelToolsCommand ??= new(async() =>
        {
           await NavigationService.GoToPreviousPageAsync();
        });

        /// <summary>
        /// Resolves the bug report service each time the command runs and shares a report inside
        /// ExecuteAsync.
        /// </summary>
        public SydabexCommand ContactSupportCommand => _contactSupportCommand ??= new(async () =>
        {
            await ExecuteAsync(async () =>
            {
                await DependencyResolver.Resolve<IBugReportService>().ShareBugReportAsync();
            });
        });
        
        
        /// <summary>
        /// Resolves display labels for the scopes from keys built from enum names, such as
        /// Measurement_Tools_RuleSelectionScope_ModelAndSite.
        /// </summary>
        private readonly IGlobalizationService _translateService;
        /// <summary>
        /// Resolved from ServiceOrderItemId in InitializeAsync and passed to every tool, group and
        /// count query. It is null until that step completes.
        /// </summary>
        private int? _vendorSiteId;

        public ToolsViewModel(IGlobalizationService globalizationService, Sydabex.Core.Interfaces.ISydabexContext sydabexContext)
        {
            _translateService = globalizationService;
            Model = new ToolModel(sydabexContext);
        }

        public bool IsSortedByAlphabet
        {
            get => _isSortedByAlphabet;
            set
            {
                _isSortedByAlphabet = value;
                OnPropertyChanged();
            }
        }

        public bool IsSortedToolsGroup
        {
            get => _isSortedToolsGroups;
            set
            {
                _isSortedToolsGroups = value;
                OnPropertyChanged();
            }
        }

        public bool IsPrimaryToolSelected
        {
            get => _isPrimaryToolSelected;
            set
            {
                _isPrimaryToolSelected = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Copies the navigation data first, because the view flags, the title and the existing
        /// tool id all derive from MeasurementToolType and MeasurementPointViewModel.
        /// </summary>
        public override async Task InitializeAsync(INavigationData navigationData)
        {
            var navData = navigationData.GetDataOfType<ToolsViewNavigationModel>();
            // Model needs the point view model before any change or upsert call reads
            // MeasurementPointViewModel.Id from it.
            Model.MeasurementPointViewModel = navData.MeasurementPointViewModel;
            
            MeasurementToolType             = navData.MeasurementToolType;
            MeasurementPointViewModel       = navData.MeasurementPointViewModel;
            IsSecondaryToolView             = MeasurementToolType == MeasurementToolType.Additional;
            IsPrimaryToolView               = MeasurementToolType == MeasurementToolType.Basic;
            IsPrimaryToolSelected           = MeasurementPointViewModel?.MeasurementTool?.ToolId != null;
            ServiceOrderItemId = navData.ServiceOrderItemId;
            ToolTypeId                      = navData.ToolTypeId;
            BatchType                       = navData.BatchType;
            // Going through the setter raises all visibility notifications and closes any group
            // grid. A reagent or found tool loaded below sets a different filter.
            CurrentToolFilter               = ToolFilter.ActiveTools;
            ReturnToMeasurementForm         = navData.RetuntToMeasurementForm;

            // Fetches the company-wide tools-by-site flag into a static App property before any
            // list is loaded.
            App.LimitToolBySite = await DependencyResolver.Resolve<ICompanyService>().GetIsToolsLimitedBySiteAsync(App.CurrentCompanyId);

            // Picks the title and the id of the tool already assigned. Basic and Additional read
            // it from the measurement point, Sensor takes it from the navigation data, and other
            // values leave both unchanged.
            switch (MeasurementToolType)
            {
                case MeasurementToolType.Basic:        WindowTitle = Resources.Sydabex_Tool_SelectPrimaryTool;       _mToolId = navData.MeasurementPointViewModel.MeasurementTool?.Id; break;
                case MeasurementToolType.Additional:   WindowTitle = Resources.Sydabex_Measurement_SelectSecondaryTool;  _mToolId = navData.MeasurementPointViewModel.MeasurementAdditionalTool?.Id; break;
                case MeasurementToolType.Sensor:       WindowTitle = Resources.Sydabex_Measurement_SelectSensor;   _mToolId = navData.MeasurementToolId; break;
            }

            // Fresh empty form models give the find and reagent grids objects to bind and clear
            // even when no tool is assigned yet.
            MeasurementToolDataModel = new MeasurementToolDataModel();

            ReagentViewModel = new MeasurementToolDataModel();

            await ExecuteAsync(async () =>
            {
                if (_mToolId.HasValue)
                {
                    var m = await Model.GetMeasurementToolViewAsync(_mToolId);

                    // Reagents are recognised by the type name "Reagent", the same literal
                    // UpsertToolCommandAsync writes back when saving a reagent. The match decides
                    // both the form that is filled and whether _reagentToolId or _simpleToolId
                    // receives the id.
                    if (m.ToolTypeName == "Reagent")
                    {
                        ReagentViewModel = Sydabex.Core.Helpers.SydabexMapper.Map<MeasurementToolView,MeasurementToolDataModel>(m);
                        CurrentToolFilter = ToolFilter.EnterReagent;
                        _reagentToolId = _mToolId;

                        // The forms edit dates as strings, so the dates are formatted with the "d"
                        // short-date pattern of the current culture. ValidateServiceDatesAsync
                        // parses them back on save.
                        ReagentViewModel.LastServiceDateString = ReagentViewModel.LastServiceDate?.ToString("d");
                        ReagentViewModel.NextServiceDateString = ReagentViewModel.NextServiceDate?.ToString("d");
                    }
                    else
                    {
                        MeasurementToolDataModel = Sydabex.Core.Helpers.SydabexMapper.Map<MeasurementToolView,MeasurementToolDataModel>(m);
                        CurrentToolFilter = ToolFilter.FindTool;
                        MeasurementToolDataModel.LastServiceDateString = MeasurementToolDataModel.LastServiceDate?.ToString("d");
                        MeasurementToolDataModel.NextServiceDateString = MeasurementToolDataModel.NextServiceDate?.ToString("d");

                        _simpleToolId = _mToolId;
                    }
                }

                            
                // The vendor site must be known before the counts and lists below, which filter by
                // it.
                _vendorSiteId = await DependencyResolver.Resolve<IOrderItemService>().GetVendorSiteIdByServiceOrderItemIdAsync(ServiceOrderItemId);

                
                // Restores the saved scopes first, then builds the full option lists for the
                // popups.
                GetSelectedToolSelectionScope();
                ComposeSelectionScopeDataModel();

                var toolsCountView = await Model.LoadToolsCountViewAsync(ToolTypeId, _vendorSiteId, MeasurementPointViewModel?.MeasurementSetModel?.MeasurementBatchModel?.Id);
                ToolsCountView = toolsCountView;

                // Loads the active tools list through LoadToolsListAsync, which also sets
                // CurrentToolFilter to ActiveTools.
                LoadToolsListCommand.Execute(null);
            });

            // Reloads the active list outside ExecuteAsync, once more with the ActiveTools filter.
            await LoadToolsCounters();
            
            // The base initialisation runs last, after all of this view model's state is in place.
            await base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Tool Type
        /// </summary>
        public int? ToolTypeId
        {
            get => _toolTypeId;
            set
            {
                _toolTypeId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// MeasurementSetViewModel
        /// </summary>
        private MeasurementSetViewModel _measurementSetViewModel ;  

        public MeasurementSetViewModel MeasurementSetViewModel
        {
            get => _measurementSetViewModel;
            set
            {
                _measurementSetViewModel = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each handler listens for messages from any BaseViewModel sender. UnSubscribe must remove
        /// every registration with the same generic arguments and message name.
        /// </summary>
        public override void Subscribe()
        {
            // Sends the ToolSelected and WorkStatusUpdated messages through GoBackAsync, leaves
            // the page, then removes the back stack.
            MessagingCenter.Subscribe<BaseViewModel, object>(this, MessagingEnum.PrimaryToolUnassigned.ToString("G"), async (sender, argument) =>
            {
                await GoBackAsync();
                await NavigationService.RemoveBackStackAsync();
            });
            
            
            // The date picker publishes the chosen DateTime under the event name it received. The
            // date is formatted with "G", which includes the time, and the change command stores
            // the string in the form the current filter selects.
            MessagingCenter.Subscribe<BaseViewModel, DateTime>(this, MessagingEnum.NextServiceDateSelected.ToString("G"), (sender, argument) =>
            {
                Execute(() => ChangeNextServiceDateCommand.Execute(argument.ToString("G")));
            });
            
            MessagingCenter.Subscribe<BaseViewModel, DateTime>(this, MessagingEnum.LastServiceDateSelected.ToString("G"), (sender, argument) =>
            {
                Execute(() => ChangeLastServiceDateCommand.Execute(argument.ToString("G")));
            });


            // Stores the popup's rule choice. It is only persisted to Settings when a save path
            // runs.
            MessagingCenter.Subscribe<BaseViewModel, RuleSelectionScopeDataModel>(this, MessagingEnum.SelectionRuleScopeSelected.ToString("G"), (sender, argument) =>
            {
                Execute(() =>
                {
                    RuleSelectedSelectionScope = argument;
                });
            });
            
            MessagingCenter.Subscribe<BaseViewModel, ToolSelectionScopeDataModel>(this, MessagingEnum.SelectionToolScopeSelected.ToString("G"), (sender, argument) =>
            {
                Execute(() =>
                {
                    ToolSelectedSelectionScope = argument;
                });
            });
        }

        /// <summary>
        /// Messages are matched on sender type, argument type and name, so each line must mirror
        /// its Subscribe counterpart exactly or the handler stays registered.
        /// </summary>
        public override void UnSubscribe()
        {
            MessagingCenter.Unsubscribe<BaseViewModel, object>(this, MessagingEnum.PrimaryToolUnassigned.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, DateTime>(this, MessagingEnum.LastServiceDateSelected.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, DateTime>(this, MessagingEnum.NextServiceDateSelected.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, RuleSelectionScopeDataModel>(this, MessagingEnum.SelectionRuleScopeSelected.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, ToolSelectionScopeDataModel>(this, MessagingEnum.SelectionToolScopeSelected.ToString("G"));
            
        }
        
        #region command executes
        
        /// <summary>
        /// Writing the filter always closes the grouped tools grid, then raises every derived
        /// visibility property so the bound grids switch together.
        /// </summary>
        public ToolFilter CurrentToolFilter
        {
            get => _currentToolFilter;
            set
            {
                _currentToolFilter = value;
                OnPropertyChanged();

                // Cleared before the notifications below so the visibility getters already see the
                // grid closed. For example, IsToolGroupsGridVisible is true right after switching
                // to SubGroupsTool.
                IsGroupedToolsGridActive = false;
                
                OnPropertyChanged(nameof(IsToolGroupsGridVisible));
                OnPropertyChanged(nameof(IsFindToolGridVisible));
                OnPropertyChanged(nameof(IsEnterReagentGridVisible));
                OnPropertyChanged(nameof(IsSingleToolsGridVisible));
                OnPropertyChanged(nameof(IsManuallyEnteredTool));
            }
        }

        /// <summary>
        /// Command which handles the filtering of the tools list
        /// </summary>
        public Command<ToolFilter> FilterToolCommand => _filterToolCommand ??= new(async (ToolFilter filter) =>
        {
            await ExecuteAsync(async () =>
            {
                var tools = await Model.LoadToolsListAsync(_toolTypeId, MeasurementPointViewModel?.MeasurementSetModel?.MeasurementBatchModel?.Id, filter, _vendorSiteId);

                ToolsList = tools.Select(SydabexMapper.Map<FulfilmentToolDataModel>).ToObservableCollection();


                CurrentToolFilter = filter;
            });
        });
        
        public SydabexCommand LoadToolsListCommand => _loadToolsListCommand ??= new(async () =>
        {
            await LoadToolsListAsync();
        });

        /// <summary>
        /// Loads the all tools list.
        /// This command is bind to the Load tool button 
        /// the Load Tools selected by groups is another command <see cref="LoadGroupedToolsListCommand"/>
        /// </summary>
        private async Task LoadToolsListAsync()
        {
            var tools = await Model.LoadToolsListAsync(_toolTypeId, MeasurementPointViewModel?.MeasurementSetModel?.MeasurementBatchModel?.Id, ToolFilter.ActiveTools, _vendorSiteId);

            ToolsList = tools.Select(SydabexMapper.Map<FulfilmentToolDataModel>).ToObservableCollection();

            CurrentToolFilter = ToolFilter.ActiveTools;
        }

        /// <summary>
        /// Reloads the active tools list.
        /// </summary>
        private async Task LoadToolsCounters()
        {
            var tools = await Model.LoadToolsListAsync(_toolTypeId, MeasurementPointViewModel?.MeasurementSetModel?.MeasurementBatchModel?.Id, ToolFilter.ActiveTools, _vendorSiteId);

            ToolsList = tools.Select(SydabexMapper.Map<FulfilmentToolDataModel>).ToObservableCollection();

            CurrentToolFilter = ToolFilter.ActiveTools;
        }

        /// <summary>
        /// Loads the grouped tools list.
        /// This command is bind to the LoadedByGrops button
        /// </summary>
        public SydabexCommand LoadGroupedToolsListCommand => _loadGroupedToolsListCommand ??= new(async () =>
        {
            await ExecuteAsync(async () =>
            {
                var tools = await Model.LoadGroupedToolsListAsync(_toolTypeId, ToolFilter.SubGroupsTool, _vendorSiteId, default);

                GroupedToolsList = tools.Select(SydabexMapper.Map<FulfilmentToolDataModel>).ToObservableCollection();

                CurrentToolFilter = ToolFilter.SubGroupsTool;
            });
        });

        /// <summary>
        /// The filter is set before the load, so the group grid becomes visible and the group list
        /// is filled once the query returns.
        /// </summary>
        public SydabexCommand LoadToolGroupsListCommand => _loadToolGroupsListCommand ??= new(async () =>
        {
            await ExecuteAsync(async () =>
            {
                CurrentToolFilter = ToolFilter.SubGroupsTool;
                ToolGroupsList    =  (await Model.LoadToolGroupsListAsync(_toolTypeId, _vendorSiteId)).ToObservableCollection();
            });
        });

        /// <summary>
        /// Selects one tool from the list. When NextServiceDate is before today, a confirmation
        /// alert opens and the selection only happens in its AcceptDelegate. Otherwise the tool is
        /// passed straight to SelectToolsCommandAsync as a one-item list.
        /// </summary>
        public Command<FulfilmentToolDataModel> SelectToolCommand => _selectToolCommand ??= new(async (toolView) =>
            {
                await ExecuteAsync(async () =>
                {
                    var selectedTools = new List<FulfilmentToolDataModel>() { toolView };
                    
                    if (toolView.NextServiceDate < DateTime.Today)
                    {
                        var alertNavData = new AlertViewNavigationModel()
                        {
                            Message = Resources.Tools_ToolIsOutdate,
                            IsConfirmationAlert = true,
                            AcceptDelegate = async () =>
                            {
                                await SelectToolsCommandAsync(selectedTools.Select(SydabexMapper.Map<FulfilmentToolView>)
                                                                              .ToList());
                            }
                        };

                        await NavigationService.PushPopupAsync<AlertViewModel>(alertNavData);
                    }
                    else
                    {
                        await SelectToolsCommandAsync(selectedTools.Select(SydabexMapper.Map<FulfilmentToolView>)
                                                                      .ToList());

                    }
                }, false, true);
            },
            toolView => toolView != default);


        /// <summary>
        /// Enables the or disables  <see cref="SelectAllGroupedTools"/>
        /// </summary>
        public SydabexCommand SelectAllGroupedToolsCommand => _selectAllGroupedToolsCommand ??= new(() =>
        {
            SelectAllGroupedTools = !SelectAllGroupedTools;

            foreach (var item in GroupedToolsList)
            {
                item.IsSelected = SelectAllGroupedTools;
            }
        });

        /// <summary>
        /// Toggles the tapped tool's IsSelected through OnSelectionChanged. The ticked tools are
        /// collected later by SelectToolsCommand.
        /// </summary>
        public Command<FulfilmentToolDataModel> SelectionToolCommand => _selectionToolCommand ??= new(OnSelectionChanged);

        /// <summary>
        /// Opens a group. Its tools are loaded by AreaId, the filter is set (which closes the
        /// grouped grid), and then the grid is reopened. Because the IsGroupedToolsGridActive
        /// setter raises nothing for the derived grids, both visibility properties are raised here
        /// by hand.
        /// </summary>
        public Command<FulfilmentToolGroupView> SelectToolGroupCommand => _selectToolGroupCommand ??= new(async(toolGroupView) =>
        {
            await ExecuteAsync(async () =>
            {
                var tools = await Model.LoadGroupedToolsListAsync(_toolTypeId, ToolFilter.SubGroupsTool, _vendorSiteId, toolGroupView.AreaId);

                GroupedToolsList          = tools.Select(SydabexMapper.Map<FulfilmentToolDataModel>).ToObservableCollection();

                CurrentToolFilter         = ToolFilter.SubGroupsTool;
                IsMultipleToolsSelectActive = true;

                IsGroupedToolsGridActive = true;

                OnPropertyChanged(nameof(IsSingleToolsGridVisible));
                OnPropertyChanged(nameof(IsToolGroupsGridVisible));
            });
        }, 
            toolGroupView => toolGroupView != default);

        /// <summary>
        /// SaveToolsCommand, This command is bind to the Save button <see cref="SelectToolsCommandAsync"/>
        /// </summary>
        public SydabexCommand SelectToolsCommand => _selectToolsCommand ??= new(async () =>
        {
            await ExecuteAsync(async () =>
            {
                List<FulfilmentToolView> tools;

                if (CurrentToolFilter == ToolFilter.SubGroupsTool)
                {
                    tools = GroupedToolsList.Where(item => item.IsSelected)
                                            .Select(SydabexMapper.Map<FulfilmentToolView>)
                                            .ToList();
                }
                else
                {
                    tools = ToolsList.Where(item => item.IsSelected)
                                     .Select(SydabexMapper.Map<FulfilmentToolView>)
                                     .ToList();
                }


                if (tools
                   .ToList()
                   .Where(item => item.NextServiceDate < DateTime.Today)
                   .Any())
                {
                    var alertNavData = new AlertViewNavigationModel()
                    {
                        Message = Resources.Tools_MultipleToolIsOutdate,
                        IsConfirmationAlert = true,
                        AcceptDelegate = async () =>
                        {
                            await SelectToolsCommandAsync(tools);
                        }
                    };

                    await NavigationService.PushPopupAsync<AlertViewModel>(alertNavData);
                }
                else
                {
                    await SelectToolsCommandAsync(tools);
                }
            });
        });

        /// <summary>
        /// <para> Unselects the additional tool. This command removes an additional tool from the measurement point</para>
        /// </summary>
        public SydabexCommand UnselectAdditionalToolCommand => _unselectAdditionalToolCommand ??= new(async () =>
            {
                await ExecuteAsync(async ()=>
                {
                    // Removes the additional tool through the model, then returns through
                    // GoBackAsync so the listeners are notified.
                    await Model.UnselectAdditionalToolAsync();
                    await GoBackAsync();
                });
            });

        /// <summary>
        ///<para> Unassigns the primary tool async. This command removes a primary tool from the measurement point and the measurement</para> 
        /// </summary>
        public SydabexCommand UnassignPrimaryToolCommand => _unassignPrimaryToolAsyncCommand ??= new(async () =>
        {
            await ExecuteAsync(async () =>
            {
                // The popup is only offered when the point has a primary tool with a ToolId. The
                // batch id is read from the measurement set of the point.
                if (MeasurementPointViewModel.MeasurementTool?.ToolId != null)
                {
                    var navigationModel = new UnassignPrimaryToolPopupViewNavigationModel
                    {
                        ToolId             = MeasurementPointViewModel.MeasurementTool.ToolId.Value,
                        MeasurementPointId = MeasurementPointViewModel.Id,
                        MeasurementBatchId = MeasurementPointViewModel.MeasurementSetModel.MeasurementBatchModel.Id
                    };
                    await NavigationService.PushPopupAsync<UnassignPrimaryToolPopupViewModel>(navigationModel);
                }
            });
        });
        
        /// <summary>
        /// In reagent entry the whole reagent model is replaced by an empty one, while the tool form
        /// is only emptied in place.
        /// </summary>
        public SydabexCommand ClearMeasurementToolInfoCommand => _clearMeasurementToolInfoCommand ??= new(() =>
        {
            if (CurrentToolFilter == ToolFilter.EnterReagent)
            {
                ReagentViewModel = new MeasurementToolDataModel();
                return;
            }

            MeasurementToolDataModel.ClearData();
        });

        /// <summary>
        /// Find a tool in the database by its equipment id, serial number or asset tag
        /// </summary>
        public SydabexCommand FindAssetCommand => _findAssetCommand ??= new(async () =>
        {
            await ExecuteAsync(async () =>
            {
                await FindAssetCommandAsync();
            });
        });

        /// <summary>
        /// Resets the automatic tool selection rules after confirmation and restores the default selection scopes
        /// </summary>
        public SydabexCommand ResetEmployeetoolSelectionCommand => _resetEmployeeToolSelectionCommand ??= new(async () =>
        {
            await ExecuteAsync(async () =>
            {
                var alertNavData = new AlertViewNavigationModel()
                {
                    Message = Resources.Tools_ResetAutomaticToolSelection_Confirmation,
                    IsConfirmationAlert = true,
                    AcceptDelegate = async () =>
                    {
                        await Model.ResetAutomaticToolSelectionRulesAsync();

                        RuleSelectedSelectionScope = new(RuleSelectionScope.ModelAndSite, _translateService.GetString($"Measurement_Tools_RuleSelectionScope_{RuleSelectionScope.ModelAndSite:G}"));
                        ToolSelectedSelectionScope = new(default(ToolSelectionScope), _translateService.GetString($"Measurement_Tools_ToolSelectionScope_{default(ToolSelectionScope):G}"));
                    }
                };

                await NavigationService.PushPopupAsync<AlertViewModel>(alertNavData);
            });
        });

        /// <summary>
        /// Searches only when at least one of the asset tag, serial number or equipment id is
        /// filled. For example, only a serial number is enough, while three blank fields return
        /// without a call.
        /// </summary>
        private async Task FindAssetCommandAsync()
        {
            if (MeasurementToolDataModel == null ||
                string.IsNullOrWhiteSpace(MeasurementToolDataModel.AssetTag)
                && string.IsNullOrWhiteSpace(MeasurementToolDataModel.SerialNumber)
                && string.IsNullOrWhiteSpace(MeasurementToolDataModel.EquipmentId))
                return;

            var descriptor = new MeasurementCommon.Service.Services.Tools.Descriptors.MeasurementToolSearchDescriptor
            {
                AssetTag           = MeasurementToolDataModel.AssetTag,
                SerialNumber       = MeasurementToolDataModel.SerialNumber,
                ServiceOrderItemId = ServiceOrderItemId,
                ToolTypeId         = ToolTypeId,
                EquipmentId        = MeasurementToolDataModel.EquipmentId
            };

            // A null result ends the search without any message. A result with an ErrorMessage is
            // shown as an alert and the form keeps what the user typed.
            var mToolModel = await Model.GetMeasurementToolSearchModelAsync(descriptor);

            if (mToolModel == null)
                return;

            if (!string.IsNullOrWhiteSpace(mToolModel.ErrorMessage))
            {
                await NavigationService.AlertAsync(mToolModel.ErrorMessage);
                return;
            }

            // The found tool replaces the form model. Clearing _simpleToolId makes
            // UpsertToolCommandAsync take the create path instead of updating the previously
            // assigned tool.
            MeasurementToolDataModel = SydabexMapper.Map<MeasurementToolSearchModel, MeasurementToolDataModel>(mToolModel);

            _simpleToolId = default;
        }

        /// <summary>
        /// Does nothing, not even navigate back, for null or empty input. Otherwise it first
        /// persists both scopes to Settings as enum names, or null when a scope is missing.
        /// </summary>
        private async Task SelectToolsCommandAsync(IReadOnlyCollection<FulfilmentToolView> toolViews)
        {
            if (toolViews != null && toolViews.Any())
            {
                Sydabex.Core.Helpers.Settings.RuleSelectionScope = RuleSelectedSelectionScope?.SelectionScope.ToString();
               
                Sydabex.Core.Helpers.Settings.ToolSelectionScope = ToolSelectedSelectionScope?.SelectionScope.ToString();
                
                
                // single selection of primary or secondariy, force the change of tool 
                // in the single tool selection view it is not forced on purpose to change 
                // the equipment id in the tool (bad data).
                if (MeasurementToolType is MeasurementToolType.Basic or MeasurementToolType.Additional 
                    && toolViews.Count == 1)
                {
                    var toolView = toolViews.First();
                
                    var descriptor = new ChangeToolDescriptor()
                    {
                        RuleSelectionScope = RuleSelectedSelectionScope.SelectionScope,
                        ToolSelectionScope = ToolSelectedSelectionScope.SelectionScope,
                        SessionToken       = Sydabex.Core.Helpers.Settings.LoginSession,
                        NewToolId          = toolView.ToolId,
                        MeasurementPointId = Model.MeasurementPointViewModel.Id,
                        MeasurementToolType = MeasurementToolType,
                        IsPrimaryTool      = MeasurementToolType == MeasurementToolType.Basic,
                        AdditionalTool     = false,
                    };
                    
                    // primary
                    if (MeasurementToolType == MeasurementToolType.Basic)
                    {
                        // The returned view tells CheckToolRangesAsync whether tool ranges can be
                        // assigned to the affected points.
                        var result = await Model.ChangePrimaryToolAsync(descriptor);

                        await CheckToolRangesAsync(result, MeasurementToolType);
                    }
                    // secondary
                    else
                    {
                        var result = await Model.ChangeSecondaryToolAsync(descriptor);

                        await CheckToolRangesAsync(result, MeasurementToolType);
                    }
                }
                // secondary tools or multiple
                else  
                {
                    // All chosen ids go into a single add request for the service order item.
                    var toolIds = toolViews.Select(item => item.ToolId).ToArray();

                    var descriptor = new AddAuxiliaryToolsDescriptor()
                                     {
                                         ToolIds             = toolIds,
                                         CompanyId           = App.CurrentCompanyId,
                                         ServiceOrderItemId = ServiceOrderItemId,
                                         ToolSelectionScope = ToolSelectedSelectionScope.SelectionScope,
                                         RuleSelectionScope = RuleSelectedSelectionScope.SelectionScope,
                                         SessionToken       = Sydabex.Core.Helpers.Settings.LoginSession
                                     };
                    

                    // secondary tools or multiple
                    await Model.AddAuxiliaryToolsAsync(descriptor);

                    // This is used when going to tools view from MeasurementView
                    if (ReturnToMeasurementForm)
                    {
                        await GoBackAsync();
                        return;
                    }
                }

                // Both branches end here, so every non-empty selection notifies the listeners and
                // leaves the page.
                await GoBackAsync();
            }
        }
        
        /// <summary>
        /// Does nothing unless the change result reports tool ranges. Otherwise it asks the model
        /// to assign ranges to every measurement point id in the result.
        /// </summary>
        private async Task CheckToolRangesAsync(ChangePrimaryToolResultView resultView, MeasurementToolType measurementToolType)
        {
            if (!resultView.IsToolRangesAvailable)
                return;

            await Model.TryAssignToolRangeToPointsAsync(resultView.MeasurementPointIds.ToArray(), measurementToolType);
        }

        
        /// <summary>
        /// Parses the date strings of the form chosen by the filter with DateTime.TryParse in the
        /// current culture. A blank string is accepted and leaves the matching DateTime unchanged.
        /// A non-blank string that fails to parse, such as "abc", shows its alert and returns
        /// false.
        /// </summary>
        private async Task<bool> ValidateServiceDatesAsync()
        {
            // Confirm input for service dates
            if (CurrentToolFilter == ToolFilter.EnterReagent)
            {
                var lastServiceDateSuccess = DateTime.TryParse(ReagentViewModel.LastServiceDateString, out var lastServiceDate);
                var nextServiceDateSuccess = DateTime.TryParse(ReagentViewModel.NextServiceDateString, out var nextServiceDate);

                // The last date is checked before the next date, so only the first invalid field
                // is reported. Nothing is assigned unless both strings pass.
                if (!lastServiceDateSuccess && ReagentViewModel.LastServiceDateString.IsNotNullOrWhiteSpace())
                {
                    await NavigationService.AlertAsync(Resources.LastServiceDate_Invalid);
                    return false;
                }

                if (!nextServiceDateSuccess && ReagentViewModel.NextServiceDateString.IsNotNullOrWhiteSpace())
                {
                    await NavigationService.AlertAsync(Resources.NextServiceDate_Invalid);
                    return false;
                }

                if (ReagentViewModel.LastServiceDateString.IsNotNullOrWhiteSpace())
                    ReagentViewModel.LastServiceDate = lastServiceDate;

                if (ReagentViewModel.NextServiceDateString.IsNotNullOrWhiteSpace())
                    ReagentViewModel.NextServiceDate = nextServiceDate;
            }
            else
            {
                var lastServiceDateSuccess = DateTime.TryParse(MeasurementToolDataModel.LastServiceDateString, out var lastServiceDate);
                var nextServiceDateSuccess = DateTime.TryParse(MeasurementToolDataModel.NextServiceDateString, out var nextServiceDate);

                if (!lastServiceDateSuccess && MeasurementToolDataModel.LastServiceDateString.IsNotNullOrWhiteSpace())
                {
                    await NavigationService.AlertAsync(Resources.LastServiceDate_Invalid);
                    return false;
                }

                if (!nextServiceDateSuccess && MeasurementToolDataModel.NextServiceDateString.IsNotNullOrWhiteSpace())
                {
                    await NavigationService.AlertAsync(Resources.NextServiceDate_Invalid);
                    return false;
                }

                if (MeasurementToolDataModel.LastServiceDateString.IsNotNullOrWhiteSpace())
                    MeasurementToolDataModel.LastServiceDate = lastServiceDate;

                if (MeasurementToolDataModel.NextServiceDateString.IsNotNullOrWhiteSpace())
                    MeasurementToolDataModel.NextServiceDate = nextServiceDate;
            }

            return true;
        }

        /// <summary>
        /// This command is bind to the Save button <see cref="UpsertToolCommandAsync"/>
        /// </summary>
        public SydabexCommand UpsertToolCommand => _upsertToolCommand ??= new(async () =>
        {
            await ExecuteAsync(async () =>
            {
                await UpsertToolCommandAsync();
            }, false, true);
        });

        /// <summary>
        /// Upserts the tool command.
        /// </summary>
        private async Task UpsertToolCommandAsync()
        {
            #region Validate service date
            if (!await ValidateServiceDatesAsync())
                return;
            #endregion

            var selectionScope = ToolSelectedSelectionScope.SelectionScope;
            Sydabex.Core.Helpers.Settings.ToolSelectionScope = selectionScope.ToString();
            
            var ruleSelectionScope = RuleSelectedSelectionScope.SelectionScope;
            Sydabex.Core.Helpers.Settings.RuleSelectionScope =  ruleSelectionScope.ToString();

            if (CurrentToolFilter == ToolFilter.EnterReagent)
                ReagentViewModel.ToolTypeName = "Reagent";

            // In reagent mode the model is always the reagent form. In tool mode a cleared form
            // yields null. For example, with an existing simple tool whose form the user cleared,
            // the request is sent to ChangePrimaryToolAsync or ChangeSecondaryToolAsync.
            var model = CurrentToolFilter == ToolFilter.EnterReagent
                ? ReagentViewModel
                : MeasurementToolDataModel.IsDataClear() ? null : MeasurementToolDataModel;

            var toolId = CurrentToolFilter == ToolFilter.EnterReagent
                ? _reagentToolId
                : _simpleToolId;

            if (!toolId.HasValue)
            {
                // A sensor is added as an auxiliary tool, carrying the form's ToolId when it has
                // one and an empty id array otherwise. It then returns early, so the final
                // GoBackAsync is not reached twice.
                if (MeasurementToolType == MeasurementToolType.Sensor)
                {
                    var sensorDescriptor = SydabexMapper.Map<MeasurementToolDataModel, AddAuxiliaryToolsDescriptor>(model) ?? new AddAuxiliaryToolsDescriptor();
                    sensorDescriptor.RuleSelectionScope = RuleSelectedSelectionScope.SelectionScope;
                    sensorDescriptor.ToolSelectionScope = ToolSelectedSelectionScope.SelectionScope;
                    sensorDescriptor.SessionToken       = Sydabex.Core.Helpers.Settings.LoginSession;
                    
                    sensorDescriptor.ToolIds = model?.ToolId != null
                        ? new[]
                          {
                              model.ToolId.Value
                          }
                        : Array.Empty<int>();

                    sensorDescriptor.ServiceOrderItemId = ServiceOrderItemId;
                    
                    await Model.AddAuxiliaryToolsAsync(sensorDescriptor);
                    await GoBackAsync();
                    return;
                }

                // For Basic and Additional types, a new tool is upserted from the form. The result
                // can trigger range assignment just as a list selection does.
                var upsertDescriptor = (SydabexMapper.Map<MeasurementToolDataModel, ChangeToolDescriptor>(model) ?? new ChangeToolDescriptor());

                upsertDescriptor.RuleSelectionScope = RuleSelectedSelectionScope.SelectionScope;
                upsertDescriptor.ToolSelectionScope = ToolSelectedSelectionScope.SelectionScope;
                upsertDescriptor.SessionToken = Sydabex.Core.Helpers.Settings.LoginSession;
                upsertDescriptor.IsPrimaryTool = MeasurementToolType == MeasurementToolType.Basic;
                upsertDescriptor.MeasurementPointId = Model.MeasurementPointViewModel.Id;
                upsertDescriptor.MeasurementToolType = MeasurementToolType;
                
                var result = await Model.UpsertMeasurementToolAsync(upsertDescriptor, MeasurementToolType);

                await CheckToolRangesAsync(result, MeasurementToolType);
            }
            else if (model == null)
            {
                // The change request is built from a new, empty data model. Only the session,
                // primary flag and point id are set here, and a sensor sends nothing.
                var changeDescriptor = SydabexMapper.Map<MeasurementToolDataModel, ChangeToolDescriptor>(new MeasurementToolDataModel()) ?? new ChangeToolDescriptor();

                changeDescriptor.SessionToken = Sydabex.Core.Helpers.Settings.LoginSession;
                changeDescriptor.IsPrimaryTool = MeasurementToolType == MeasurementToolType.Basic;
                changeDescriptor.MeasurementPointId = Model.MeasurementPointViewModel.Id;

                switch (MeasurementToolType)
                {
                    case MeasurementToolType.Basic:
                        await Model.ChangePrimaryToolAsync(changeDescriptor);
                        break;
                    case MeasurementToolType.Additional:
                        await Model.ChangeSecondaryToolAsync(changeDescriptor);
                        break;
                    case MeasurementToolType.Sensor:
                        break;
                    default:
                        // Any MeasurementToolType other than the three handled values throws.
                        throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                // Updates the existing measurement tool identified by toolId with the form data
                // and the rule scope.
                var descriptor = SydabexMapper.Map<MeasurementToolDataModel, MeasurementToolUpdateDescriptor>(model) ?? new MeasurementToolUpdateDescriptor();
                    
                descriptor.MeasurementToolId = toolId.Value;
                descriptor.SessionToken = Sydabex.Core.Helpers.Settings.LoginSession;
                descriptor.RuleSelectionScope = RuleSelectedSelectionScope.SelectionScope;
                descriptor.MeasurementToolType = this.MeasurementToolType;
                
                await Model.UpdateMeasurementToolAsync(descriptor);
            }
            
            await GoBackAsync();
        }

        
        
        /// <summary>
        /// Change the last service date from the click action
        /// This command is bind to the LastServiceDate button, opens the datePeackerPopup
        /// </summary>
        public SydabexCommand SelectLastServiceDateCommand => _selectLastServiceDateCommand ??= new(async () =>
        {
            SelectDatePopupViewNavigationModel navData = new()
            { 
                Date = CurrentToolFilter == ToolFilter.EnterReagent ? ReagentViewModel.LastServiceDate : MeasurementToolDataModel.LastServiceDate, 
                EventName = MessagingEnum.LastServiceDateSelected.ToString("G") 
            };
            await NavigationService.PushPopupAsync<SelectDatePopupViewModel>(navData);
        }, () => !IsBusy);

        /// <summary>
        /// Change the next service date from the click action
        /// This command is bind to the NextServiceDate button, opens the datePeackerPopup
        /// </summary>
        public SydabexCommand SelectNextServiceDateCommand => _selectNextServiceDateCommand ??= new(async () =>
        {
            SelectDatePopupViewNavigationModel navData= new() 
            { 
                Date = MeasurementToolDataModel.NextServiceDate, 
                EventName = MessagingEnum.NextServiceDateSelected.ToString("G")
            };
            await NavigationService.PushPopupAsync<SelectDatePopupViewModel>(navData);
        }, () => !IsBusy);

        /// <summary>
        /// Change the last service date from the str param <see cref="SelectLastServiceDateCommand"/> 
        /// </summary>
        public Command<string> ChangeLastServiceDateCommand => _changeLastServiceDateCommand ??= new((date) =>
        {
            if (CurrentToolFilter == ToolFilter.EnterReagent)
            {
                ReagentViewModel.LastServiceDateString = date;
                return;
            }

            MeasurementToolDataModel.LastServiceDateString = date;

        });

        /// <summary>
        /// Change the next service date from the str param <see cref="SelectNextServiceDateCommand"/>
        /// </summary>
        public Command<string> ChangeNextServiceDateCommand => _changeNextServiceDateCommand ??= new((date) =>
        {
            if (CurrentToolFilter == ToolFilter.EnterReagent)
            {
                ReagentViewModel.NextServiceDateString = date;
                return;
            }

            MeasurementToolDataModel.NextServiceDateString = date;
        });

        /// <summary>
        /// Command which sorts the tools list by the given column
        /// </summary>
        public Command<ToolFilterColumn> SortByAlphabetCommand => _sortByAlphabetCommand ??= new((filterParameter) =>
        {
            switch (filterParameter)
            {
                case ToolFilterColumn.ToolName:
                    {
                        // Only if it is reverse order from this column, change sort order direction.
                        ToolsList = IsSortedByAlphabet && _sortedByColumn == filterParameter ?
                                    ToolsList.Reverse().ToObservableCollection() :
                                    ToolsList.OrderBy(tool => tool.ToolName).ToObservableCollection();
                        break;
                    }

                case ToolFilterColumn.Manufacturer:
                    {
                        // Only if it is reverse order from this column, change sort order direction.
                        ToolsList = IsSortedByAlphabet && _sortedByColumn == filterParameter ?
                                    ToolsList.Reverse().ToObservableCollection() :
                                    ToolsList.OrderBy(tool => tool.ManufacturerName).ToObservableCollection();
                        break;
                    }
                // Tools at the same site are ordered by serial number.
                case ToolFilterColumn.Site:
                    {
                        // Only if it is reverse order from this column, change sort order direction. 
                        ToolsList = IsSortedByAlphabet && _sortedByColumn == filterParameter ?
                                    ToolsList.Reverse().ToObservableCollection() :
                                    ToolsList.OrderBy(tool => tool.ToolSite).ThenBy(tool => tool.SerialNumber).ToObservableCollection();

                        break;
                    }
                case ToolFilterColumn.AssetTag:
                    {
                        // Only if it is reverse order from this column, change sort order direction. 
                        ToolsList = IsSortedByAlphabet && _sortedByColumn == filterParameter ?
                                    ToolsList.Reverse().ToObservableCollection() :
                                    ToolsList.OrderBy(tool => tool.AssetTag).ToObservableCollection();
                        break;
                    }
                // Compliance orders by last service date, then by next service date.
                case ToolFilterColumn.Compliance:
                    {
                        // Only if it is reverse order from this column, change sort order direction. 
                        ToolsList = IsSortedByAlphabet && _sortedByColumn == filterParameter ?
                                    ToolsList.Reverse().ToObservableCollection() :
                                    ToolsList.OrderBy(tool => tool.LastServiceDate).ThenBy(tool => tool.NextServiceDate).ToObservableCollection();
                        break;
                    }

            }

            // change the order direction and set the current columnt that has been sorted
            IsSortedByAlphabet = !IsSortedByAlphabet;

            _sortedByColumn = filterParameter;
        });

        /// <summary>
        /// Alternates between ascending by ClassificationName and a reversal of the current order.
        /// </summary>
        public SydabexCommand SortToolGroupsCommand => _sortToolsGroupsCommand ??= new(() =>
        {
            ToolGroupsList = IsSortedToolsGroup
                                ? ToolGroupsList.Reverse().ToObservableCollection()
                                : ToolGroupsList.OrderBy(tool => tool.ClassificationName).ToObservableCollection();

            IsSortedToolsGroup = !IsSortedToolsGroup;
        });
        #endregion

        /// <summary>
        /// Ignores a null item and flips IsSelected on any other.
        /// </summary>
        private void OnSelectionChanged(FulfilmentToolDataModel view)
        {
            if (view == default)
                return;

            view.IsSelected = !view.IsSelected;
        }

        /// <summary>
        /// Notifies the listeners with the batch type, then sends WorkStatusUpdated with no
        /// payload, and runs Cleanup before leaving. Every save path finishes here.
        /// </summary>
        private async Task GoBackAsync()
        {
            MessagingCenter.Send<BaseViewModel, MeasurementBatchType>(this, MessagingEnum.ToolSelected.ToString("G"), BatchType);
            MessagingCenter.Send<BaseViewModel, object>(this, MessagingEnum.WorkStatusUpdated.ToString("G"), null);

            // CleanUp properties and commands
            Cleanup();
            await NavigationService.GoToPreviousPageAsync();
        }
        
        
        /// <summary>
        /// Settings hold the enum names written by the save paths. A blank entry gets the default
        /// scope, and a parseable entry gets that scope with its translated label. A non-blank
        /// entry that does not parse sets nothing, so the property keeps its previous value.
        /// </summary>
        private void GetSelectedToolSelectionScope()
        {
            var ruleSelectionScope = Sydabex.Core.Helpers.Settings.RuleSelectionScope;
            var toolSelectionScope  = Sydabex.Core.Helpers.Settings.ToolSelectionScope;

            if (ruleSelectionScope.IsNullOrWhiteSpace())
            {
                RuleSelectedSelectionScope = new(RuleSelectionScope.ModelAndSite, _translateService.GetString($"Measurement_Tools_RuleSelectionScope_{RuleSelectionScope.ModelAndSite:G}"));
            }
            
            if (toolSelectionScope.IsNullOrWhiteSpace())
            {
                ToolSelectedSelectionScope = new(default(ToolSelectionScope), _translateService.GetString($"Measurement_Tools_ToolSelectionScope_{default(ToolSelectionScope):G}"));
            }
            
            // Enum.TryParse returns false for null or blank strings, so the defaults set above are
            // not overwritten in that case.
            if (System.Enum.TryParse(ruleSelectionScope, out RuleSelectionScope ruleScope))
            {
                RuleSelectedSelectionScope = new(ruleScope, _translateService.GetString($"Measurement_Tools_RuleSelectionScope_{ruleScope:G}"));
            }

            if (System.Enum.TryParse(toolSelectionScope, out ToolSelectionScope toolScope))
            {
                ToolSelectedSelectionScope  = new(toolScope, _translateService.GetString($"Measurement_Tools_ToolSelectionScope_{toolScope:G}"));
            }
        }
        
        /// <summary>
        /// Builds one option per value that Enum.GetValues returns for each scope enum. The labels
        /// use the same translation keys as the selected scopes, so a list entry and a restored
        /// selection show the same text.
        /// </summary>
        private void ComposeSelectionScopeDataModel()
        {
            RuleSelectionScopes = System.Enum.GetValues(typeof(RuleSelectionScope))
                                             .Cast<RuleSelectionScope>()
                                             .Select(
                                                     item => new RuleSelectionScopeDataModel(item,
                                                          _translateService.GetString($"Measurement_Tools_RuleSelectionScope_{item:G}")))
                                             .ToList()
                                             .ToObservableCollection();

            ToolSelectionScopes = System.Enum.GetValues(typeof(ToolSelectionScope))
                                             .Cast<ToolSelectionScope>()
                                             .Select(
                                                     item => new ToolSelectionScopeDataModel(item,
                                                          _translateService.GetString($"Measurement_Tools_ToolSelectionScope_{item:G}")))
                                             .ToList()
                                             .ToObservableCollection();
        }
    }
}
