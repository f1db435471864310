/*
 * Loads one service order's items, comments, signature flags and report lists, and exposes them as
 * bindable properties that raise OnPropertyChanged. LoadOrderItemsAsync is the entry point and
 * needs ServiceOrderId set first. It fills OrderInfoModel before anything that reads from it,
 * keeps every loaded item in _orderItemViews, and builds the displayed ServiceOrderItemsList from
 * that list through the hide-completed and hide-assigned-to-others flags held in Settings. Text
 * search and UpdateServiceOrderItems replace only the displayed list. The remaining methods
 * forward comment, task and status operations to services resolved from DependencyResolver on each
 * call.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Utils;
using Sydabex.Data.Views.Levels;
using Sydabex.Data.Views.Orders.Items;
using Sydabex.Data.Views.Orders.OrderTasks;
using Sydabex.Data.Views.Reports;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Extensions;
using Sydabex.Services.Services.Commons.Interfaces;
using Sydabex.Services.Services.Companies.Interfaces;
using Sydabex.Services.Services.Globalization.Interfaces;
using Sydabex.Services.Services.Orders.Interfaces;
using Sydabex.Services.Services.Reports.Interfaces;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Orders.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Services.Descriptors.OrderTask;
using Sydabex.Mobile.Helpers;
using Sydabex.Data.Views.Orders;
using Sydabex.Mobile.Mvvm.Models.Orders;

#pragma warning disable 1998
namespace Sydabex.Mobile.Mvvm.Models.OrderItems
{
    public class OrderItemListModel : BaseModel
    {
        /// <summary>
        /// Every item from the last load, unfiltered. It is null until LoadOrderItemsAsync runs and
        /// again after Dispose, and the filter methods read it directly.
        /// </summary>
        private List<OrderItemModel> _orderItemViews;

        private OrderInfoModel _orderInfoModel;
        private bool _isReadonlyOrder;
        private ObservableCollection<OrderItemModel> _serviceOrderItemsList;
        private ObservableCollection<ReportDefinitionDataModel> _availableReportsList;
        private bool _availableReportsListVisible;
        private bool _reportsListVisible;
        private int _serviceOrderId;
        private bool _clientSignaturePresent;
        private bool _vendorSignaturePresent;
        private string _technicianComment;
        private string _privateComment;
        private bool _privateCommentVisible;
        private string _clientShippingAddress;
        private int? _masterAgreementId;
        private DisplayAssetPriorityDataModel _displayAssetPriorityModel;

        /// <summary>
        /// Disposes OrderInfoModel and the displayed item models, then clears the list properties
        /// through their setters, so change notifications are still raised. The disposing flag is
        /// not consulted.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _orderItemViews = null;
            OrderInfoModel.Dispose();
            // The fallback to an empty sequence covers disposal before BuildItemList or
            // UpdateServiceOrderItems has ever assigned the list.
            foreach (var e in ServiceOrderItemsList ?? Enumerable.Empty<OrderItemModel>())
            {
                e.Dispose();
            }
            AvailableReportsList = null;
            ReportsList = null;
            DisplayAssetPriorityModel = null;
        }

        #region Properties

        public ObservableCollection<OrderItemModel> ServiceOrderItemsList
        {
            get => _serviceOrderItemsList;
            set
            {
                _serviceOrderItemsList = value;
                OnPropertyChanged("ServiceOrderItemsList");
            }
        }

        public ObservableCollection<ReportDefinitionDataModel> AvailableReportsList
        {
            get => _availableReportsList;
            set
            {
                _availableReportsList = value;
                OnPropertyChanged("AvailableReportsList");
            }
        }

        public DisplayAssetPriorityDataModel DisplayAssetPriorityModel
        {
            get => _displayAssetPriorityModel;
            set
            {
                _displayAssetPriorityModel = value;
                OnPropertyChanged("DisplayAssetPriorityModel");
            }
        }

        public string TechnicianComment
        {
            get => _technicianComment;
            set
            {
                _technicianComment = value;
                OnPropertyChanged("TechnicianComment");
            }
        }

        public string PrivateComment
        {
            get => _privateComment;
            set
            {
                _privateComment = value;
                OnPropertyChanged("PrivateComment");
            }
        }

        public bool IsReadonlyOrder
        {
            get => _isReadonlyOrder;
            set
            {
                _isReadonlyOrder = value;
                OnPropertyChanged("IsReadonlyOrder");
            }
        }

        public OrderInfoModel OrderInfoModel
        {
            get => _orderInfoModel;
            set
            {
                _orderInfoModel = value;
                OnPropertyChanged("OrderInfoModel");
            }
        }

        public int ServiceOrderId
        {
            get => _serviceOrderId;
            set
            {
                _serviceOrderId = value;
                OnPropertyChanged("ServiceOrderId");
            }
        }

        public int? MasterAgreementId
        {
            get => _masterAgreementId;
            set
            {
                _masterAgreementId = value;
                OnPropertyChanged("MasterAgreementId");
            }
        }

        /// <summary>
        /// Backed by Settings rather than a field, so the choice outlives this instance. Setting it
        /// does not refilter; BuildItemList must be called afterwards.
        /// </summary>
        public bool HideCompleted
        {
            get => Settings.HideCompletedOrderItems;
            set
            {
                Settings.HideCompletedOrderItems = value;
                OnPropertyChanged("HideCompleted");
            }
        }

        /// <summary>
        /// Also stored in Settings. Like HideCompleted, a change takes effect only on the next
        /// BuildItemList.
        /// </summary>
        public bool HideAssignedToOthers
        {
            get => Settings.HideAssignedToOthersOrderItems;
            set
            {
                Settings.HideAssignedToOthersOrderItems = value;
                OnPropertyChanged("HideAssignedToOthers");
            }
        }

        public bool ClientSignaturePresent
        {
            get => _clientSignaturePresent;
            set
            {
                _clientSignaturePresent = value;
                OnPropertyChanged("ClientSignaturePresent");
            }
        }

        public bool VendorSignaturePresent
        {
            get => _vendorSignaturePresent;
            set
            {
                _vendorSignaturePresent = value;
                OnPropertyChanged("VendorSignaturePresent");
            }
        }
        public string ClientShippingAddress
        {
            get => _clientShippingAddress;
            set
            {
                _clientShippingAddress = value;
                OnPropertyChanged("ClientShippingAddress");
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// OrderInfoModel is created here, so LoadOrderItemsAsync and Dispose can use it without a
        /// null check.
        /// </summary>
        public OrderItemListModel()
        {
            OrderInfoModel = new OrderInfoModel();
        }
        #endregion

        #region Public Methods

        public async Task LoadOrderItemsAsync()
        {
            MasterAgreementId = await DependencyResolver.Resolve<IServiceOrderRepository>().GetMasterAgreementIdAsync(ServiceOrderId);

            // Must run before the next four lines and before ComposeDisplayAssetPriorityModel,
            // because they read ServiceNotes, ComposedAddress, Internal and VendorCompanyId from
            // it.
            await OrderInfoModel.LoadOrderInfoAsync(ServiceOrderId);
            TechnicianComment = OrderInfoModel.ServiceNotes;
            PrivateComment = OrderInfoModel.ServicePrivateComments;
            ClientShippingAddress = OrderInfoModel.ComposedAddress;
            // The private comment is shown only when the order is not marked Internal.
            PrivateCommentVisible = !OrderInfoModel.Internal;

            var orderItemsView = await DependencyResolver.Resolve<IOrderItemService>()
                                                                   .GetFulfilmentOrderItemViewsAsync(ServiceOrderId);
            _orderItemViews = orderItemsView.Select(SydabexMapper.Map<OrderItemModel>).ToList();
            // The priority model must exist before LoadDisplayAssetPriorityValues, which iterates
            // its Keys for every item.
            await ComposeDisplayAssetPriorityModel();
            LoadDisplayAssetPriorityValues();

            // Runs after the display values are attached, so the items placed in the bound list
            // already carry them.
            BuildItemList();

            var reportDefinitions = await DependencyResolver.Resolve<IReportDefinitionService>().GetOrderReportsAsync(ServiceOrderId);
            // Report groups offered on this screen. Each group expands through
            // GetRelatedReportTypes into concrete ReportType values, and a definition is kept only
            // when its ReportType appears in that combined list. A type listed by two groups is
            // harmless, because only Contains is used.
            var types = new []
            {
                ReportTypeGroup.ServiceOrder,
                ReportTypeGroup.SerialsReport,
                ReportTypeGroup.Certificates,
                ReportTypeGroup.Packaging,
            };
            var availableReportTypes = new List<ReportType>();
            foreach (var type in types)
            {
                availableReportTypes.AddRange(type.GetRelatedReportTypes());
            }
            var reports = reportDefinitions.Where(item => availableReportTypes.Contains(item.ReportType)).Select(SydabexMapper.Map<ReportDefinitionDataModel>);
            AvailableReportsList = reports.ToObservableCollection();
            // Report buttons are shown only when at least one definition passed the type filter.
            ReportButtonsVisible = AvailableReportsList.Any();

            ClientSignaturePresent = OrderInfoModel.ClientSignaturePresent;
            VendorSignaturePresent = OrderInfoModel.VendorSignaturePresent;

            LoadReportList();
            // Runs last, after everything shown on this screen has been loaded, because it
            // switches the app culture to the order's currency culture.
            await InitCultureInfoAsync();
        }

        public bool PrivateCommentVisible
        {
            get => _privateCommentVisible;
            set
            {
                _privateCommentVisible = value;
                OnPropertyChanged("PrivateCommentVisible");
            }
        }

        /// <summary>
        /// Stored in _availableReportsListVisible. LoadOrderItemsAsync sets it from
        /// AvailableReportsList.
        /// </summary>
        public bool ReportButtonsVisible
        {
            get => _availableReportsListVisible;
            set
            {
                _availableReportsListVisible = value;
                OnPropertyChanged("ReportButtonsVisible");
            }
        }


        /// <summary>
        /// Lists the files already saved under the report folder for "ServiceOrder" and
        /// ServiceOrderId. It is public, so it can refresh the list without a full reload.
        /// </summary>
        public void LoadReportList()
        {
            var fileService = DependencyResolver.Resolve<IFileService>();
            var folderPath = FilePathUtils.GetReportFolderPath("ServiceOrder", ServiceOrderId);
            ReportsList = fileService.FileNamesList(folderPath).ToObservableCollection();
            ExistingReportListVisible = ReportsList.Any();
        }
        private ObservableCollection<OrderItemReportNameView> _reportsList;
        /// <summary>
        /// Stored in _reportsListVisible. LoadReportList sets it to whether any files were found.
        /// </summary>
        public bool ExistingReportListVisible
        {
            get => _reportsListVisible;
            set
            {
                _reportsListVisible = value;
                OnPropertyChanged("ExistingReportListVisible");
            }
        }
        public ObservableCollection<OrderItemReportNameView> ReportsList
        {
            get => _reportsList;
            set
            {
                _reportsList = value;
                OnPropertyChanged("ReportsList");
            }
        }

        /// <summary>
        /// Saves the current TechnicianComment against the id passed in, which can differ from
        /// ServiceOrderId.
        /// </summary>
        public async Task UpdateServiceOrderTechnicianCommentAsync(int serviceOrderId)
        {
            await DependencyResolver.Resolve<IServiceOrderService>().UpdateServiceNotesAsync(serviceOrderId, TechnicianComment);
        }

        /// <summary>
        /// Returns the service's boolean result for the private comment update unchanged.
        /// </summary>
        public async Task<bool> UpdateServiceOrderPrivateCommentAsync(int serviceOrderId)
        {
            return await DependencyResolver.Resolve<IOrdersService>().UpdatePrivateCommentAsync(serviceOrderId, PrivateComment);
        }

        /// <summary>
        /// The completed filter runs first, then the assigned-to-others filter. Example: 10 items,
        /// 4 of them completed, and 3 of the remaining 6 assigned to others; with both flags on, 3
        /// items are shown. With both flags off, the list is built straight from _orderItemViews.
        /// </summary>
        public void BuildItemList()
        {
            ServiceOrderItemsList = GetFilteredServiceOrderItems().ToObservableCollection();
        }

        public List<OrderItemModel> GetFilteredServiceOrderItems()
        {
            var serviceOrderItems = FilterByCompletedOrderItems(_orderItemViews);
            return FilterByAssignedToOthers(serviceOrderItems);
        }

        /// <summary>
        /// Returns the input list itself, not a copy, when HideAssignedToOthers is off.
        /// </summary>
        private List<OrderItemModel> FilterByAssignedToOthers(List<OrderItemModel> serviceOrderItems)
        {
            if (HideAssignedToOthers)
            {
                return serviceOrderItems.Where(item => item.IsNotAssignedToOthers).ToList();
            }
            return serviceOrderItems;
        }

        /// <summary>
        /// Returns the input list itself when HideCompleted is off. With the flag on, a null list
        /// makes Where throw.
        /// </summary>
        private List<OrderItemModel> FilterByCompletedOrderItems(List<OrderItemModel> serviceOrderItems)
        {
            if (HideCompleted)
            {
                return serviceOrderItems.Where(item => item.IsNotCompleted).ToList();
            }
            return serviceOrderItems;
        }

        /// <summary>
        /// Only flips the stored setting; the caller rebuilds the list.
        /// </summary>
        public void ShowHideCompletedItems()
        {
            HideCompleted = !HideCompleted;
        }

        public void ShowHideAssignedToOthersItems()
        {
            HideAssignedToOthers = !HideAssignedToOthers;
        }

        public async Task<List<OrderTaskView>> GetOrderTaskViewsAsync()
        {
            return await DependencyResolver.Resolve<IOrderTaskService>().GetOrderTaskViewsAsync(ServiceOrderId);
        }

        public async Task DeleteOrderTaskAsync(int serviceOrderTaskId)
        {
            await DependencyResolver.Resolve<IOrderTaskService>().DeleteOrderTaskAsync(serviceOrderTaskId);
        }

        /// <summary>
        /// The user-defined explicit conversion produces the descriptor. Prices are recalculated
        /// unless the caller passes false.
        /// </summary>
        public async Task UpdateOrderTaskAsync(OrderTaskDataModel dataModel, bool recalculateOrderPrices = true)
        {
            UpdateOrderTaskDescriptor updateOrderTaskDescriptor = (UpdateOrderTaskDescriptor)dataModel;
            await DependencyResolver.Resolve<IOrderTaskService>().UpdateOrderTaskAsync(updateOrderTaskDescriptor, recalculateOrderPrices);
        }

        public async Task AddOrderTaskAsync(OrderTaskDataModel dataModel)
        {
            // ServiceOrderId is set after the conversion, so the new task always belongs to this
            // model's order.
            AddOrderTaskDescriptor addOrderTaskDescriptor = (AddOrderTaskDescriptor)dataModel;
            addOrderTaskDescriptor.ServiceOrderId = ServiceOrderId;
            await DependencyResolver.Resolve<IOrderTaskService>().AddOrderTaskAsync(addOrderTaskDescriptor);
        }

        /// <summary>
        /// Builds one "code - name" entry per ServiceOrderItemTaskCode value, in the order
        /// Enum.GetValues returns them. Both parts are localized strings whose resource keys are
        /// built from the enum member name, for example Sydabex_OrderLightTaskCode_X and
        /// Sydabex_OrderLightTaskName_X for a member X.
        /// </summary>
        public List<string> ComposeTaskDetailValues()
        {
            var translateService = DependencyResolver.Resolve<IGlobalizationService>();
            return Enum.GetValues(typeof(ServiceOrderItemTaskCode)).Cast<ServiceOrderItemTaskCode>()
                .Select(item => new
                {
                    taskCode = translateService.GetString($"Sydabex_OrderLightTaskCode_{item}"),
                    taskText = translateService.GetString($"Sydabex_OrderLightTaskName_{item}"),
                })
                .ToList()
                .Select(value => $"{value.taskCode} - {value.taskText}")
                .ToList();
        }

        /// <summary>
        /// Reverses ComposeTaskDetailValues by taking the text before the first '-'. For "A1 -
        /// Clean" the split gives "A1 " and " Clean", so "A1 " is returned with its trailing space
        /// kept. A code that itself contains '-' is cut at that dash. Null or blank input gives an
        /// empty string.
        /// </summary>
        public string GetTaskDetailCode(string taskDetail)
        {
            return !string.IsNullOrWhiteSpace(taskDetail) ? taskDetail.Split('-')[0] : string.Empty;
        }

        public async Task UpdateTimeSpentAsync(OrderTaskDataModel dataModel)
        {
            // A missing TimeSpent is sent to the service as 0.
            await DependencyResolver.Resolve<IOrderTaskService>()
                .UpdateTimeSpentAsync(dataModel.ServiceOrderTaskId, dataModel.TimeSpent ?? 0);
        }

        /// <summary>
        /// Recomputes IsReadonlyOrder from the current order status. When no status view comes
        /// back, the previous value stays.
        /// </summary>
        public async Task ManageOrderStatusAsync()
        {
            var serviceOrderStatus = await DependencyResolver.Resolve<IServiceOrderService>().GetServiceOrderStatusViewAsync(ServiceOrderId);

            if (serviceOrderStatus != null)
            {
                IsReadonlyOrder = OrderInterfaceUtil.IsReadonlyOrder(serviceOrderStatus.OrderStatus);
            }
        }

        /// <summary>
        /// Keeps an item when any of SerialNumber, AssetTag, AssetUser or EquipmentId contains the
        /// search text, ignoring case under the current culture. Blank fields never match. Only
        /// these raw fields are searched, not the changed values or DisplayAssetPriorityValues.
        /// Blank search text returns the same list instance.
        /// </summary>
        public List<OrderItemModel> FilterOrderItems(string searchText, List<OrderItemModel> serviceOrderItems)
        {
            if (searchText.IsNullOrWhiteSpace()) return serviceOrderItems;

            return serviceOrderItems.Where(item => (item.SerialNumber.IsNotNullOrWhiteSpace()
                                                && item.SerialNumber.Contains(searchText, StringComparison.CurrentCultureIgnoreCase))
                                                || (item.AssetTag.IsNotNullOrWhiteSpace()
                                                && item.AssetTag.Contains(searchText, StringComparison.CurrentCultureIgnoreCase))
                                                || (item.AssetUser.IsNotNullOrWhiteSpace()
                                                && item.AssetUser.Contains(searchText, StringComparison.CurrentCultureIgnoreCase))
                                                || (item.EquipmentId.IsNotNullOrWhiteSpace()
                                                && item.EquipmentId.Contains(searchText, StringComparison.CurrentCultureIgnoreCase))
                                            ).ToList();
        }

        /// <summary>
        /// Replaces only the displayed list and leaves _orderItemViews untouched, so BuildItemList
        /// can restore the full filtered view.
        /// </summary>
        public void UpdateServiceOrderItems(List<OrderItemModel> filteredServiceOrderItems)
        {
            ServiceOrderItemsList = filteredServiceOrderItems.ToObservableCollection();
        }

        public async Task<int> GetCurrencyIdAsync(int serviceOrderId)
        {
            return await DependencyResolver.Resolve<IOrdersService>().GetCurrencyIdAsync(serviceOrderId);
        }

        /// <summary>
        /// Reads the display-priority text configured for the order's vendor company. When it is
        /// blank, a built-in default lists SerialNumber, AssetTag and AssetUser with their header
        /// and change keys. Either text is handed to DisplayAssetPriorityHelper to build the model.
        /// </summary>
        private async Task ComposeDisplayAssetPriorityModel()
        {
            var displayAssetPriority = await DependencyResolver.Resolve<ICompanyService>().GetAssetDisplayPriorityAsync(OrderInfoModel.VendorCompanyId);
            var displayAssetKeys = string.IsNullOrWhiteSpace(displayAssetPriority)
                ? "{\n" +
                  "    Key: [\n" +
                  "        'SerialNumber',\n" +
                  "        'AssetTag',\n" +
                  "        'AssetUser'\n" +
                  "    ],\n" +
                  "    HeaderText: [\n" +
                  "        sydabex.locales.ASSET_TITLE.Serial,\n" +
                  "        sydabex.locales.ASSET_TITLE.Tag,\n" +
                  "        sydabex.locales.ASSET_TITLE.User\n" +
                  "    ],\n" +
                  "    ChangeKey: [\n" +
                  "        'SerialNumberChange',\n" +
                  "        'AssetTagChange',\n" +
                  "        'AssetUserChange'\n" +
                  "    ]\n" +
                  "}"
                : displayAssetPriority;
            DisplayAssetPriorityModel = DisplayAssetPriorityHelper.ComposeDisplayAssetPriorityModel(displayAssetKeys);
        }

        /// <summary>
        /// Gives each loaded item a dictionary of values for the configured keys. For SerialNumber,
        /// AssetTag and AssetUser, a key whose Value is true uses the Changed* field through
        /// UseIfNull with the original as its argument; a false Value uses the original directly.
        /// LegacyIdentifier and EquipmentId ignore the flag, and unrecognized keys add no entry. A
        /// key listed twice would make Dictionary.Add throw.
        /// </summary>
        private void LoadDisplayAssetPriorityValues()
        {
            _orderItemViews.ForEach(item =>
            {
                var values = new Dictionary<string, string>();
                DisplayAssetPriorityModel.Keys.ForEach(key =>
                {
                    switch (key.Key)
                    {
                        case "SerialNumber":
                            values.Add(key.Key, key.Value ? item.ChangedSerialNumber.UseIfNull(item.SerialNumber) : item.SerialNumber);
                            break;
                        case "AssetTag":
                            values.Add(key.Key, key.Value ? item.ChangedAssetTag.UseIfNull(item.AssetTag) : item.AssetTag);
                            break;
                        case "AssetUser":
                            values.Add(key.Key, key.Value ? item.ChangedAssetUser.UseIfNull(item.AssetUser) : item.AssetUser);
                            break;
                        case "LegacyIdentifier":
                            values.Add(key.Key, item.LegacyId);
                            break;
                        case "EquipmentId":
                            values.Add(key.Key, item.EquipmentId);
                            break;
                    }
                });
                item.DisplayAssetPriorityValues = values;
            });
        }

        /// <summary>
        /// Applies the order's currency culture through the static App.ChangeCultureInfo, so the
        /// change reaches beyond this model.
        /// </summary>
        private async Task InitCultureInfoAsync()
        {
            var currencyIdCulture = await DependencyResolver.Resolve<IOrdersService>().GetCurrencyCultureAsync(ServiceOrderId);
            App.ChangeCultureInfo(currencyIdCulture);
        }
        #endregion
    }
}
