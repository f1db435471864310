/*
 * Holds the bindable state of a measurement checklist for one service order item: comments, client
 * notes, who checked it and when, the as-found and as-left check results, and a list of task
 * detail view models. LoadChecklistDataAsync fills everything once ServiceOrderItemId is set. It
 * pulls data through order item, order item task and SOP services resolved from
 * DependencyResolver. For each task it parses the task name into label and input field view
 * models. The other public methods write one value back to a service, and some then update the
 * matching property. Dispose and ClearChecklistModel release or reset the task view models.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Utils;
using Sydabex.Data.Views.Orders;
using Sydabex.Data.Views.Orders.Items;
using Sydabex.Data.Views.Orders.ItemTasks;
using Sydabex.Entities.Assets;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Sydabex.Services.Descriptors.OrderItemTask;
using Sydabex.Services.Services.Orders.Interfaces;
using Sydabex.Services.Services.Sop.Interfaces;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using Sydabex.Core.Utils;
using Sydabex.Core.Shared.Extensions;

namespace Sydabex.Mobile.Mvvm.Models.Measurements
{
    /// <summary>
    /// Each property setter returns early when the new value equals the stored one, so
    /// OnPropertyChanged fires only on a real change, and re-assigning the same value does nothing.
    /// </summary>
    public class MeasurementChecklistModel : BaseModel
    {
        private ObservableCollection<string> _serviceOptions;
        /// <summary>
        /// Points at one of the view models that is also placed in TaskDetailViews, namely the task
        /// flagged as the default service task.
        /// </summary>
        private MeasurementChecklistTaskDetailViewModel _defaultTaskDetailView;
        private ObservableCollection<MeasurementChecklistTaskDetailViewModel> _taskDetailViews;
        /// <summary>
        /// Holds a single view model, the blank entry form that AddOrderItemTaskAsync saves and
        /// then replaces with a fresh one.
        /// </summary>
        private MeasurementChecklistTaskDetailViewModel _addTaskDetailViews;

        private int _serviceOrderItemId;
        private string _serviceComments;

        private string _privateComments;

        private string _clientNotes;

        private string _customWorkStatus;
        private WorkStatus _workStatus;
        private DateTime? _checkedOn;
        private string _checkedByName;
        private bool _isLimited;
        private bool _isCommenced;
        private bool _orderItemTasksEditMode;
        private string _documentNumber;
        private string _documentSection;
        /// <summary>
        /// Null until loaded; UpdateAsFoundCheckStatusAsync treats null as the enum's zero value
        /// before advancing it.
        /// </summary>
        private ChecklistResultStatus? _asFoundCheck;
        private ChecklistResultStatus? _asLeftCheck;
        private bool _isInternalOrder;
        private bool _isServiceNotesVisible;
        private WorkStatus _serviceOrderItemStatus;
        private bool _isTasksVisible;
        private bool _isChecklistPassFailVisible;

        /// <summary>
        /// Creates the add form up front so bindings to AddTaskDetailViews see an object from the
        /// moment the model exists.
        /// </summary>
        public MeasurementChecklistModel()
        {
            AddTaskDetailViews = MeasurementChecklistTaskDetailViewModel.CreateDefaultTaskDetailViewModel();
        }

        /// <summary>
        /// The base class is disposed first, then each child view model is cleaned up and its
        /// reference is set to null, so bound views drop them through the change notifications.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            ServiceOptions = null;

            if (DefaultTaskDetailView != null)
            {
                DefaultTaskDetailView.Cleanup();
                DefaultTaskDetailView = null;
            }

            if (TaskDetailViews != null)
            {
                foreach (var taskDetailView in TaskDetailViews)
                {
                    taskDetailView.Cleanup();
                }

                TaskDetailViews = null;
            }

            if (AddTaskDetailViews != null)
            {
                AddTaskDetailViews.Cleanup();
                AddTaskDetailViews = null;
            }
        }

        /// <summary>
        /// Only the service is called; TaskDetailViews is left as it is until
        /// LoadChecklistDataAsync rebuilds it.
        /// </summary>
        public async Task DeleteOrderItemTaskAsync(int orderItemTaskId)
        {
            var orderItemTaskService = DependencyResolver.Resolve<IOrderItemTaskService>();
            await orderItemTaskService.DeleteOrderItemTaskAsync(orderItemTaskId);
        }

        public async Task AddOrderItemTaskAsync(MeasurementChecklistTaskDetailViewModel view, int serviceOrderItemId)
        {
            // A null view, or a task name that is empty or whitespace, saves nothing and keeps the
            // current add form.
            if (string.IsNullOrWhiteSpace(view?.TaskName))
            {
                return;
            }

            // Converts the entry form into the service descriptor, then stamps it with the item id
            // passed in rather than ServiceOrderItemId.
            AddOrderItemTaskDescriptor modelToAdd = (AddOrderItemTaskDescriptor)view;
            modelToAdd.ServiceOrderItemId = serviceOrderItemId;

            var orderItemTaskService = DependencyResolver.Resolve<IOrderItemTaskService>();
            await orderItemTaskService.AddOrderItemTaskAsync(modelToAdd);

            // Reached only after the service call returns, so if the save throws, the user's entry
            // stays in the form.
            AddTaskDetailViews = MeasurementChecklistTaskDetailViewModel.CreateDefaultTaskDetailViewModel();
        }

        #region Properties

        public MeasurementChecklistTaskDetailViewModel DefaultTaskDetailView
        {
            get => _defaultTaskDetailView;
            set
            {
                if (value == _defaultTaskDetailView)
                {
                    return;
                }

                _defaultTaskDetailView = value;
                OnPropertyChanged(nameof(DefaultTaskDetailView));
            }
        }

        public ObservableCollection<MeasurementChecklistTaskDetailViewModel> TaskDetailViews
        {
            get => _taskDetailViews;
            set
            {
                if (value == _taskDetailViews)
                {
                    return;
                }

                _taskDetailViews = value;
                OnPropertyChanged(nameof(TaskDetailViews));
            }
        }

        public MeasurementChecklistTaskDetailViewModel AddTaskDetailViews
        {
            get => _addTaskDetailViews;
            set
            {
                if (value == _addTaskDetailViews)
                {
                    return;
                }

                _addTaskDetailViews = value;
                OnPropertyChanged(nameof(AddTaskDetailViews));
            }
        }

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

        public bool IsCommenced
        {
            get => _isCommenced;
            set
            {
                if (value == _isCommenced)
                {
                    return;
                }

                _isCommenced = value;
                OnPropertyChanged(nameof(IsCommenced));
            }
        }

        public bool IsTasksVisible
        {
            get => _isTasksVisible;
            set
            {
                if (value == _isTasksVisible)
                {
                    return;
                }

                _isTasksVisible = value;
                OnPropertyChanged(nameof(IsTasksVisible));
            }
        }

        public string ServiceComments
        {
            get => _serviceComments;
            set
            {
                if (value == _serviceComments)
                {
                    return;
                }

                _serviceComments = value;
                OnPropertyChanged(nameof(ServiceComments));
            }
        }

        public string PrivateComments
        {
            get => _privateComments;
            set
            {
                if (value == _privateComments)
                {
                    return;
                }

                _privateComments = value;
                OnPropertyChanged(nameof(PrivateComments));
            }
        }

        public string ClientNotes
        {
            get => _clientNotes;
            set
            {
                if (value == _clientNotes)
                {
                    return;
                }

                _clientNotes = value;
                OnPropertyChanged(nameof(ClientNotes));
            }
        }

        public string CustomWorkStatus
        {
            get => _customWorkStatus;
            set
            {
                if (value == _customWorkStatus)
                {
                    return;
                }

                _customWorkStatus = value;
                OnPropertyChanged(nameof(CustomWorkStatus));
            }
        }

        public WorkStatus WorkStatus
        {
            get => _workStatus;
            set
            {
                if (value == _workStatus)
                {
                    return;
                }

                _workStatus = value;
                OnPropertyChanged(nameof(WorkStatus));
            }
        }

        public DateTime? CheckedOn
        {
            get => _checkedOn;
            set
            {
                if (value == _checkedOn)
                {
                    return;
                }

                _checkedOn = value;
                OnPropertyChanged(nameof(CheckedOn));
            }
        }

        public string CheckedByName
        {
            get => _checkedByName;
            set
            {
                if (value == _checkedByName)
                {
                    return;
                }

                _checkedByName = value;
                OnPropertyChanged(nameof(CheckedByName));
            }
        }

        public bool IsLimited
        {
            get => _isLimited;
            set
            {
                if (value == _isLimited)
                {
                    return;
                }

                _isLimited = value;
                OnPropertyChanged(nameof(IsLimited));
            }
        }

        public string DocumentNumber
        {
            get => _documentNumber;
            set
            {
                if (value == _documentNumber)
                {
                    return;
                }

                _documentNumber = value;
                OnPropertyChanged(nameof(DocumentNumber));
            }
        }

        public string DocumentSection
        {
            get => _documentSection;
            set
            {
                if (value == _documentSection)
                {
                    return;
                }

                _documentSection = value;
                OnPropertyChanged(nameof(DocumentSection));
            }
        }

        public bool OrderItemTasksEditMode
        {
            get => _orderItemTasksEditMode;
            set
            {
                if (value == _orderItemTasksEditMode)
                {
                    return;
                }

                _orderItemTasksEditMode = value;
                OnPropertyChanged(nameof(OrderItemTasksEditMode));
            }
        }

        public bool IsChecklistPassFailVisible
        {
            get => _isChecklistPassFailVisible;
            set
            {
                if (value == _isChecklistPassFailVisible)
                {
                    return;
                }

                _isChecklistPassFailVisible = value;
                OnPropertyChanged(nameof(IsChecklistPassFailVisible));
            }
        }

        public ChecklistResultStatus? AsFoundCheck
        {
            get => _asFoundCheck;
            set
            {
                if (value == _asFoundCheck)
                {
                    return;
                }

                _asFoundCheck = value;
                OnPropertyChanged(nameof(AsFoundCheck));
            }
        }

        public ChecklistResultStatus? AsLeftCheck
        {
            get => _asLeftCheck;
            set
            {
                if (value == _asLeftCheck)
                {
                    return;
                }

                _asLeftCheck = value;
                OnPropertyChanged(nameof(AsLeftCheck));
            }
        }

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
        /// Returns without loading when ServiceOrderItemId is still zero. Otherwise it reads the
        /// item header, the check statuses, the work status and then each task, one after another.
        /// </summary>
        public async Task LoadChecklistDataAsync()
        {
            if (ServiceOrderItemId == 0)
            {
                return;
            }

            var orderItemService = DependencyResolver.Resolve<IOrderItemService>();
            // Loaded first because IsServiceNotesVisible below depends on it.
            IsInternalOrder = await orderItemService.IsInternalOrderAsync(ServiceOrderItemId);
            FulfilmentChecklistView serviceOrderItem = await orderItemService.GetFulfilmentChecklistViewAsync(ServiceOrderItemId);
            // The statuses view is read with null-conditional access, so a missing view leaves
            // both checks null; the checklist view itself is dereferenced directly.
            FulfilmentCheckListResultStatusesView fulfilmentCheckListResultStatusesView = await orderItemService.GetFulfilmentCheckListResultStatusesViewAsync(ServiceOrderItemId);
            ServiceComments = serviceOrderItem.ServiceComments;
            PrivateComments = serviceOrderItem.PrivateComments;
            ClientNotes = serviceOrderItem.ClientNotes;
            CheckedOn = serviceOrderItem.CheckedOn;
            CheckedByName = serviceOrderItem.CheckedByName;
            IsLimited = serviceOrderItem.IsLimited;
            DocumentNumber = serviceOrderItem.DocumentNumber;
            DocumentSection = serviceOrderItem.DocumentSection;
            // Derived from the checker's id through the helper, not from CheckedOn.
            IsCommenced = CheckListInterfaceUtil.IsCommenced(serviceOrderItem.CheckedById);
            AsFoundCheck = fulfilmentCheckListResultStatusesView?.AsFoundCheck;
            AsLeftCheck = fulfilmentCheckListResultStatusesView?.AsLeftCheck;
            IsChecklistPassFailVisible = serviceOrderItem.ChecklistPassFail;

            // Client notes show only for non-internal orders with non-blank notes; an internal
            // order with notes, or an external one with blank notes, hides them.
            IsServiceNotesVisible = !IsInternalOrder && ClientNotes.IsNotNullOrWhiteSpace();

            ServiceOrderItemStatus = await orderItemService.GetServiceOrderItemWorkStatusAsync(ServiceOrderItemId);

            var orderItemTaskService = DependencyResolver.Resolve<IOrderItemTaskService>();

            List<TaskDetailView> tasks = await orderItemTaskService.GetTaskDetailViewsAsync(ServiceOrderItemId);
            List<MeasurementChecklistTaskDetailViewModel> taskList = new List<MeasurementChecklistTaskDetailViewModel>();

            var sopService = DependencyResolver.Resolve<ISopService>();

            // Tasks are processed sequentially, and each one waits for its SOP lookup by document
            // number and for its field parsing before the next starts.
            foreach (var task in tasks)
            {
                Sop sop = await sopService.GetAuthorizedSopAsync(task.DocumentNumber);

                // TaskName is filled only when the task has no fields. When fields exist, the name
                // is shown through ServiceOrderItemFields instead, so it is blanked here to avoid
                // showing it twice.
                var taskDetail = new MeasurementChecklistTaskDetailViewModel
                {
                    AsFoundDetails = task.AsFoundDetails,
                    AsLeftDetails = task.AsLeftDetails,
                    ChecklistPassFail = task.ChecklistPassFail,
                    DocumentNumber = task.DocumentNumber,
                    DocumentSection = task.DocumentSection,
                    IsDefaultServiceTask = task.IsDefaultServiceTask,
                    ServiceGroupName = task.ServiceGroupName,
                    Id = task.Id,
                    TaskDescription = task.TaskDescription,
                    TaskName = task.ServiceOrderItemFields.Empty() ? task.TaskName : string.Empty,
                    ServiceOrderItemFields = await this.LoadServiceOrderItemFieldViewModels(task)
                };

                // A document counts as present when its number is non-blank; SopId falls back to 0
                // when no authorized SOP was returned.
                taskDetail.IsDocumentExist = task.DocumentNumber.IsNotNullOrWhiteSpace();
                taskDetail.SopId = sop?.Id ?? 0;
                // True only when parsing produced at least one label or field view model.
                taskDetail.ShowServiceOrderItemFields = taskDetail.ServiceOrderItemFields.IsAny();

                // Only one task is kept as the default task. If more than one is flagged, the last
                // one loaded replaces the earlier ones. The default task is listed with the others.
                if (task.IsDefaultServiceTask)
                {
                    DefaultTaskDetailView = taskDetail;
                }

                taskList.Add(taskDetail);

                // Fetched on every pass with the same item id, and null names become empty
                // strings. With no tasks, this never runs and ServiceOptions keeps whatever it
                // held before.
                List<string> serviceOptionsNames = await orderItemTaskService.GetServiceOptionsNamesAsync(ServiceOrderItemId);
                ServiceOptions = serviceOptionsNames.Select(item => item ?? string.Empty).ToObservableCollection();
            }

            // Replacing the whole collection raises one property change instead of one per added
            // item.
            TaskDetailViews = new ObservableCollection<MeasurementChecklistTaskDetailViewModel>(taskList);
            // Hides the task section when the item has no tasks.
            IsTasksVisible = TaskDetailViews != null && TaskDetailViews.Count > 0;
        }

        /// <summary>
        /// Splits the task name into an ordered list of label and field view models, using
        /// bracketed tokens in the name. A null or empty field list, or a blank name, gives an
        /// empty list.
        /// </summary>
        private async Task<List<ServiceOrderItemFieldViewModel>> LoadServiceOrderItemFieldViewModels(TaskDetailView task)
        {
            var serviceOrderItemFields = new List<ServiceOrderItemFieldViewModel>();
            var tasks = new List<Task>();

            if (!task.ServiceOrderItemFields.IsAny() || !task.TaskName.IsNotNullOrWhiteSpace())
            {
                return serviceOrderItemFields;
            }

            // A token is a bracket holding a name made of letters, digits, spaces, underscores or
            // hyphens, then a colon, then a word of letters, and optionally a parenthesized
            // argument list; single optional spaces are allowed around each part.
            var regex =
                new Regex(
                    @"\[\s?[A-Za-z0-9\s_-]+\s?\:\s?[A-Za-z]+\s?(\(\s?[A-Za-z0-9\s\.\=\+\&\,|\-\/\\]+\s?\))?\s?\]");
            // Matches come back left to right and never overlap, which the start offset below
            // relies on.
            MatchCollection matches = regex.Matches(task.TaskName);

            // Start is the index just past the previous token, so each label covers only the text
            // between two tokens.
            int start = 0;
            foreach (Match match in matches)
            {
                // The brackets are trimmed, and the text before the first colon, trimmed, is the
                // field name. It is compared with the item fields' names by exact, case-sensitive
                // equality.
                var matchValue = match.Value.Trim('[', ']');
                List<string> fieldAsList = matchValue.SplitByColon();
                var fieldName = fieldAsList.FirstOrDefault()?.Trim();

                ServiceOrderItemFieldView fieldView =
                    task.ServiceOrderItemFields.FirstOrDefault(item => item.Name == fieldName);

                // Text before a token becomes its own label only when the token names a known
                // field. For example, in "Set pressure [Pressure : Number] bar", the match sits at
                // index 13, so "Set pressure " becomes a label.
                if (fieldView != null && match.Index >= start)
                {
                    var labelVal = task.TaskName.Substring(start, match.Index - start);
                    if (labelVal.IsNotNullOrWhiteSpace())
                    {
                        var fieldLabelNavigationModel = new ServiceOrderItemFieldNavigationModel
                        {
                            ServiceOrderItemFieldModel = new ServiceOrderItemFieldModel
                            {
                                Value = labelVal,
                                Type = ServiceOrderItemFieldType.Label
                            }
                        };

                        var labelField = new ServiceOrderItemFieldViewModel();
                        serviceOrderItemFields.Add(labelField);

                        tasks.Add(labelField.InitializeAsync(fieldLabelNavigationModel));
                    }
                }

                ServiceOrderItemFieldNavigationModel fieldNavigationModel;
                // A known field is mapped to its own model and becomes an input view model.
                if (fieldView != null)
                {
                    fieldNavigationModel = new ServiceOrderItemFieldNavigationModel
                    {
                        ServiceOrderItemFieldModel = fieldView.ToModel<ServiceOrderItemFieldModel>()
                    };
                }
                else
                {
                    // An unknown field name produces a label holding the entire task name, not
                    // just the token, and the text before it is not emitted separately.
                    fieldNavigationModel = new ServiceOrderItemFieldNavigationModel
                    {
                        ServiceOrderItemFieldModel = new ServiceOrderItemFieldModel
                        {
                            Value = task.TaskName,
                            Type = ServiceOrderItemFieldType.Label
                        }
                    };
                }

                // View models are added to the list before their initialization finishes, so the
                // list keeps text order while all InitializeAsync calls run together.
                var viewModel = new ServiceOrderItemFieldViewModel();
                serviceOrderItemFields.Add(viewModel);

                tasks.Add(viewModel.InitializeAsync(fieldNavigationModel));

                // Moves past the token; in the example above, 13 plus the 19-character token gives
                // 32.
                start = match.Index + match.Length;
            }

            // Any text after the last token becomes a final label. In the example, the
            // 36-character name leaves " bar". With no matches, start stays 0 and the whole name
            // becomes one label.
            if (task.TaskName.Length > start)
            {
                var labelVal = task.TaskName.Substring(start);
                if (labelVal.IsNotNullOrWhiteSpace())
                {
                    var fieldLabelNavigationModel = new ServiceOrderItemFieldNavigationModel
                    {
                        ServiceOrderItemFieldModel = new ServiceOrderItemFieldModel
                        {
                            Value = labelVal,
                            Type = ServiceOrderItemFieldType.Label
                        }
                    };

                    var labelField = new ServiceOrderItemFieldViewModel();
                    serviceOrderItemFields.Add(labelField);
                    tasks.Add(labelField.InitializeAsync(fieldLabelNavigationModel));
                }
            }

            // Waits for every initialization; if any of them throws, the exception surfaces here
            // and no list is returned.
            await Task.WhenAll(tasks);
            return serviceOrderItemFields;
        }

        public bool IsServiceNotesVisible
        {
            get => _isServiceNotesVisible;
            set
            {
                if (value == _isServiceNotesVisible)
                {
                    return;
                }

                _isServiceNotesVisible = value;
                OnPropertyChanged(nameof(IsServiceNotesVisible));
            }
        }

        public bool IsInternalOrder
        {
            get => _isInternalOrder;
            set
            {
                if (value == _isInternalOrder)
                {
                    return;
                }

                _isInternalOrder = value;
                OnPropertyChanged(nameof(IsInternalOrder));
            }
        }

        public ObservableCollection<string> ServiceOptions
        {
            get => _serviceOptions;
            set
            {
                if (value == _serviceOptions)
                {
                    return;
                }

                _serviceOptions = value;
                OnPropertyChanged(nameof(ServiceOptions));
            }
        }
        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Refreshes only CheckedOn, CheckedByName and WorkStatus from the service, and does
        /// nothing while ServiceOrderItemId is zero; comments, checks and tasks keep their loaded
        /// values.
        /// </summary>
        public async Task UpdateChecklistAsync()
        {
            if (ServiceOrderItemId == 0)
            {
                return;
            }

            FulfilmentChecklistView serviceOrderItem =  await DependencyResolver.Resolve<IOrderItemService>().GetFulfilmentChecklistViewAsync(ServiceOrderItemId);
            CheckedOn = serviceOrderItem.CheckedOn;
            CheckedByName = serviceOrderItem.CheckedByName;
            WorkStatus = serviceOrderItem.WorkStatus;
        }

        /// <summary>
        /// Sends the current ServiceComments text as it is; unlike the load path, there is no check
        /// for a zero id here.
        /// </summary>
        public async Task UpdateServiceCommentsAsync()
        {
            var iWorkOrderService = DependencyResolver.Resolve<IServiceOrderItemService>();
            await iWorkOrderService.UpdateServiceCommentsAsync(ServiceOrderItemId, ServiceComments);
        }

        public async Task UpdatePrivateCommentsAsync()
        {
            var iWorkOrderService = DependencyResolver.Resolve<IServiceOrderItemService>();
            await iWorkOrderService.UpdatePrivateCommentsAsync(ServiceOrderItemId, PrivateComments);
        }

        /// <summary>
        /// Computes the next status from the current one, with null taken as the zero enum value.
        /// The false flag marks an as-found update.
        /// </summary>
        public async Task UpdateAsFoundCheckStatusAsync()
        {
            var orderItemService = DependencyResolver.Resolve<IServiceOrderItemService>();
            ChecklistResultStatus newStatus = AsFoundCheck.GetValueOrDefault().Next();
            await orderItemService.UpdateCheckStatusAsync(ServiceOrderItemId, newStatus, false);
            // Set only after the service call completes, so a failed call leaves the displayed
            // status unchanged.
            this.AsFoundCheck = newStatus;
        }

        /// <summary>
        /// Same flow as the as-found update, but with the true flag, which marks an as-left update.
        /// </summary>
        public async Task UpdateAsLeftCheckStatusAsync()
        {
            var orderItemService = DependencyResolver.Resolve<IServiceOrderItemService>();
            ChecklistResultStatus newStatus = AsLeftCheck.GetValueOrDefault().Next();
            await orderItemService.UpdateCheckStatusAsync(ServiceOrderItemId, newStatus, true);
            this.AsLeftCheck = newStatus;
        }

        /// <summary>
        /// Sends whatever IsLimited already holds, normally set by the binding. Writing the same
        /// value back afterwards is a no-op because of the setter's equality check.
        /// </summary>
        public async Task UpdateIsLimitedAsync()
        {
            bool newIsLimitedStatus = IsLimited;
            var orderItemService = DependencyResolver.Resolve<IServiceOrderItemService>();
            await orderItemService.UpdateIsLimitedAsync(ServiceOrderItemId, newIsLimitedStatus);
            IsLimited = newIsLimitedStatus;
        }

        /// <summary>
        /// Uses the id passed in, which need not match ServiceOrderItemId.
        /// </summary>
        public async Task AssignCurrentEmployeeAsync(int serviceOrderItemId)
        {
            await DependencyResolver.Resolve<IOrderItemService>().AssignCurrentEmployeeAsync(serviceOrderItemId);
        }

        /// <summary>
        /// The flag passes through to the service and tells it whether the details are the as-left
        /// or the as-found text.
        /// </summary>
        public async Task OrderItemTaskDetailsAsync(int orderItemTaskId, string details, bool isAsLeft)
        {
            var orderItemTaskService =  DependencyResolver.Resolve<IOrderItemTaskService>();

            await orderItemTaskService.UpdateAsync(orderItemTaskId, details, isAsLeft);
        }

        /// <summary>
        /// Builds the SOP page address from the selected domain's base URL. string.Format renders
        /// the bool as "True" or "False", so sopId 12 with true gives
        /// "/Sop/SopLight?sopId=12&amp;documentSection=True".
        /// </summary>
        public async Task OpenDocumentAsync(int sopId, string documentNumber, bool documentSection)
        {
            var fileSystem = DependencyResolver.Resolve<ISydabexFileSystem>();
            var domain = Settings.SelectedDomain;
            var action = "/Sop/SopLight?sopId={0}&documentSection={1}";
            var url = UrlUtils.ComposeBaseByDomainUrl(domain) + string.Format(action, sopId, documentSection);

            await fileSystem.LaunchUriAsync(url);
        }

        /// <summary>
        /// Resets only the task-related state: TaskDetailViews becomes an empty collection rather
        /// than null, and a new blank add form is created. Comments, notes and check statuses are
        /// kept.
        /// </summary>
        public void ClearChecklistModel()
        {
            DefaultTaskDetailView = null;
            TaskDetailViews = new ObservableCollection<MeasurementChecklistTaskDetailViewModel>();
            ServiceOptions = null;
            AddTaskDetailViews = MeasurementChecklistTaskDetailViewModel.CreateDefaultTaskDetailViewModel();
        }

        #endregion Public Methods
    }
}
