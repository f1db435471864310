namespace Sydabex.Mobile.Mvvm.ViewModels.OrderItems
{
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.IO;
    using Sydabex.Core.DependencyInjection;
    using Sydabex.Core.Helpers;
    using Sydabex.Core.Interfaces;
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Core.Lib.Exceptions;
    using Sydabex.Core.Lib.Extensions;
    using Sydabex.Core.Shared.Extensions;
    using Sydabex.Core.Utils;
    using Sydabex.Data.Views.Assets;
    using Sydabex.Data.Views.Reports;
    using Sydabex.Mobile.DataModels;
    using Sydabex.Mobile.Enums;
    using Sydabex.Mobile.Extensions;
    using Sydabex.Mobile.Mvvm.Command;
    using Sydabex.Mobile.Mvvm.DataModels.OrderParts;
    using Sydabex.Mobile.Mvvm.Models.OrderItems;
    using Sydabex.Mobile.Mvvm.Models.Orders;
    using Sydabex.Mobile.Mvvm.NavigationModels;
    using Sydabex.Mobile.Mvvm.ViewModels.Common;
    using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
    using Sydabex.Mobile.Mvvm.ViewModels.Orders;
    using Sydabex.Mobile.Mvvm.ViewModels.Reports;
    using Sydabex.Mobile.NavigationServices;
    using Sydabex.Mobile.Reporting.Service.Reports.Interfaces;
    using Sydabex.Mobile.Reporting.Service.Services.Interface;
    using Sydabex.Services.Services.Assets.Interfaces;
    using Sydabex.Services.Services.Commons.Interfaces;
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Resource = Sydabex.Localization.Properties.Resources;
    using EnumerableExtensions = Sydabex.Core.Shared.Extensions.EnumerableExtensions;
    using DependencyResolver = Sydabex.Core.DependencyInjection.DependencyResolver;

    /// <summary>
    /// OrderItemsListViewModel
    /// </summary>
    /// <seealso cref="Sydabex.Mobile.Mvvm.ViewModels.Common.BaseViewModel"/>
    public sealed class OrderItemsListViewModel : BaseViewModel
    {
        /// <summary>
        /// The service order identifier
        /// </summary>
        private int _serviceOrderId;

        /// <summary>
        /// The select order item command
        /// </summary>
        private Command<OrderItemModel> _selectOrderItemCommand;

        /// <summary>
        /// The change work status command
        /// </summary>
        private Command<OrderItemModel> _changeWorkStatusCommand;

        /// <summary>
        /// The add order task command
        /// </summary>
        private Command<OrderTaskDataModel> _addOrderTaskCommand;

        /// <summary>
        /// The delete order task command
        /// </summary>
        private Command<OrderTaskDataModel> _deleteOrderTaskCommand;

        /// <summary>
        /// The update order task command
        /// </summary>
        private Command<OrderTaskDataModel> _updateOrderTaskCommand;

        /// <summary>
        /// The employee contacts popup
        /// </summary>
        private SydabexCommand _openEmployeeListCommand;

        /// <summary>
        /// The load order items command
        /// </summary>
        private SydabexCommand _loadOrderItemsCommand;

        /// <summary>
        /// The toggle completed items command
        /// </summary>
        private SydabexCommand _toggleCompletedItemsCommand;

        /// <summary>
        /// The toggle assigned to others items command
        /// </summary>
        private SydabexCommand _toggleAssignedToOthersItemsCommand;

        /// <summary>
        /// The expand shrink view command
        /// </summary>
        private SydabexCommand _expandShrinkViewCommand;

        /// <summary>
        /// The model
        /// </summary>
        private OrderItemListModel _model;

        /// <summary>
        /// The is expanded view
        /// </summary>
        private bool _isExpandedView;

        /// <summary>
        /// The show asset search popup
        /// </summary>
        private SydabexCommand _showAssetSearchPopupCommand;

        /// <summary>
        /// The search assets text
        /// </summary>
        private string _searchAssetsText;

        /// <summary>
        /// The switch is hourly command
        /// </summary>
        private Command<OrderTaskDataModel> _switchIsHourlyCommand;

        /// <summary>
        /// The update task detail command
        /// </summary>
        private Command<OrderTaskDataModel> _updateTaskDetailCommand;

        /// <summary>
        /// The move up order task command
        /// </summary>
        private Command<OrderTaskDataModel> _moveUpOrderTaskCommand;

        /// <summary>
        /// The move down order task command
        /// </summary>
        private Command<OrderTaskDataModel> _moveDownOrderTaskCommand;

        /// <summary>
        /// The update time spent command
        /// </summary>
        private Command<OrderTaskDataModel> _updateTimeSpentCommand;

        /// <summary>
        /// The service order technician comments update command
        /// </summary>
        private SydabexCommand _serviceOrderTechnicianCommentsUpdateCommand;

        /// <summary>
        /// The show add to service agreement popup command
        /// </summary>
        private Command<OrderItemModel> _showAddToServiceAgreementPopupCommand;

        /// <summary>
        /// The service order private comments update command
        /// </summary>
        private SydabexCommand _serviceOrderPrivateCommentsUpdateCommand;

        /// <summary>
        /// The is private comments visible
        /// </summary>
        private bool _isPrivateCommentsVisible;

        /// <summary>
        /// The is work details visible
        /// </summary>
        private bool _isWorkDetailsVisible;

        /// <summary>
        /// The is order reports visible
        /// </summary>
        private bool _isOrderReportsVisible;

        /// <summary>
        /// The order task views
        /// </summary>
        private ObservableCollection<OrderTaskDataModel> _orderTaskViews;

        /// <summary>
        /// The add order task view
        /// </summary>
        private OrderTaskDataModel _addOrderTaskView = new OrderTaskDataModel();

        /// <summary>
        /// The generate order report command
        /// </summary>
        private Command<ReportDefinitionDataModel> _generateOrderReportCommand;

        /// <summary>
        /// The regenerate order report command
        /// </summary>
        private Command<OrderItemReportNameView> _regenerateOrderReportCommand;

        /// <summary>
        /// The report file selected command
        /// </summary>
        private Command<OrderItemReportNameView> _reportFileSelectedCommand;

        /// <summary>
        /// The is order notes available (i.e. internal notes, description)
        /// </summary>
        private bool _isOrderNotesAvailable;

        /// <summary>
        /// The is parts charges visible
        /// </summary>
        private bool _isPartsChargesVisible;

        /// <summary>
        /// The show hide private comments command
        /// </summary>
        private SydabexCommand _showHidePrivateCommentsCommand;

        /// <summary>
        /// The show hide work details command
        /// </summary>
        private SydabexCommand _showHideWorkDetailsCommand;

        /// <summary>
        /// The show hide order reports command
        /// </summary>
        private SydabexCommand _showHideOrderReportsCommand;

        /// <summary>
        /// The remove order report command
        /// </summary>
        private Command<OrderItemReportNameView> _removeOrderReportCommand;

        /// <summary>
        /// The show hide parts charges command
        /// </summary>
        private SydabexCommand _showHidePartsChargesCommand;

        /// <summary>
        /// The back to order list command
        /// </summary>
        private SydabexCommand _backToOrderListCommand;

        /// <summary>
        /// The show order part popup command
        /// </summary>
        private Command<OrderPartDataModel> _showOrderPartPopupCommand;

        /// <summary>
        /// The add client signature command
        /// </summary>
        private SydabexCommand _addClientSignatureCommand;

        /// <summary>
        /// The add vendor signature command
        /// </summary>
        private SydabexCommand _addVendorSignatureCommand;

        /// <summary>
        /// The delete order part command
        /// </summary>
        private Command<int> _deleteOrderPartCommand;

        /// <summary>
        /// The add order part command
        /// </summary>
        private SydabexCommand _addOrderPartCommand;

        /// <summary>
        /// The add charges page command
        /// </summary>
        private SydabexCommand _addChargesPageCommand;

        /// <summary>
        /// The is apply available
        /// </summary>
        private bool _isApplyAvailable = false;

        /// <summary>
        /// The search assets text command
        /// </summary>
        private SydabexCommand _searchAssetsTextCommand;

        /// <summary>
        /// The currency identifier
        /// </summary>
        private int _currencyId;

        /// <summary>
        /// The currency sumbol
        /// </summary>
        private string _currencySumbol;

        /// <summary>
        /// The map icon source
        /// </summary>
        private string _mapIconSource;

        /// <summary>
        /// The client asset views
        /// </summary>
        private ObservableCollection<ClientAssetView> _clientAssetViews;

        /// <summary>
        /// The client asset views count
        /// </summary>
        private string _clientAssetViewsCount;

        /// <summary>
        /// The open client address command
        /// </summary>
        private SydabexCommand _openClientAddressCommand;

        /// <summary>
        /// The reassign service level command
        /// </summary>
        private SydabexCommand _reassignServiceLevelCommand;

        /// <summary>
        /// Gets or sets the parts charges model.
        /// </summary>
        /// <value>
        /// The parts charges model.
        /// </value>
        public OrderPartsChargesModel PartsCharges { get; set; }

        /// <summary>
        /// Gets the order task codes.
        /// </summary>
        /// <value>
        /// The order task codes.
        /// </value>
        public List<string> OrderTaskCodes { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrderItemsListViewModel"/> class.
        /// </summary>
        public OrderItemsListViewModel()
        {
            Model = new OrderItemListModel();
            PartsCharges = new OrderPartsChargesModel();
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            OrderTaskViews = null;
            // Models are disposed and collections dropped so that nothing keeps the order's data
            // after the screen closes.
            Model?.Dispose();
            AddOrderTaskView = null;
            PartsCharges?.Dispose();
            _clientAssetViews = null;
            OrderTaskCodes = null;
        }

        /// <summary>
        /// Gets or sets the currency identifier.
        /// </summary>
        /// <value>
        /// The currency identifier.
        /// </value>
        public int CurrencyId
        {
            get => _currencyId;
            set
            {
                _currencyId = value;
                OnPropertyChanged(nameof(CurrencyId));
            }
        }

        /// <summary>
        /// Gets or sets the currency symbol.
        /// </summary>
        /// <value>
        /// The currency symbol.
        /// </value>
        public string CurrencySymbol
        {
            get => _currencySumbol;
            set
            {
                _currencySumbol = value;
                OnPropertyChanged(nameof(CurrencySymbol));
            }
        }

        /// <summary>
        /// Gets or sets the order task views.
        /// </summary>
        /// <value>
        /// The order task views.
        /// </value>
        public ObservableCollection<OrderTaskDataModel> OrderTaskViews
        {
            get => _orderTaskViews;
            set
            {
                _orderTaskViews = value;
                OnPropertyChanged(nameof(OrderTaskViews));
            }
        }

        /// <summary>
        /// Gets or sets the add order task view.
        /// </summary>
        /// <value>
        /// The add order task view.
        /// </value>
        public OrderTaskDataModel AddOrderTaskView
        {
            get => _addOrderTaskView;
            set
            {
                _addOrderTaskView = value;
                OnPropertyChanged(nameof(AddOrderTaskView));
            }
        }

        /// <summary>
        /// Gets or sets the client asset views count.
        /// </summary>
        /// <value>
        /// The client asset views count.
        /// </value>
        public string ClientAssetViewsCount
        {
            get => _clientAssetViewsCount;
            set
            {
                _clientAssetViewsCount = value;
                OnPropertyChanged(nameof(ClientAssetViewsCount));
            }
        }

        /// <summary>
        /// Gets the row spacing.
        /// </summary>
        /// <value>
        /// The row spacing.
        /// </value>
        public int RowSpacing
        {
            get
            {
                // Fixed spacing of 10 / 2 = 5 (integer division).
                return Constants.Numbers.TEN / Constants.Numbers.TWO;
            }
        }

        /// <summary>
        /// Gets or sets the service order identifier.
        /// </summary>
        /// <value>
        /// The service order identifier.
        /// </value>
        public int ServiceOrderId
        {
            get => _serviceOrderId;
            set
            {
                _serviceOrderId = value;
                OnPropertyChanged(nameof(ServiceOrderId));
            }
        }

        /// <summary>
        /// Gets or sets the search assets text.
        /// </summary>
        /// <value>
        /// The search assets text.
        /// </value>
        public string SearchAssetsText
        {
            get => _searchAssetsText;
            set
            {
                _searchAssetsText = value;
                OnPropertyChanged(nameof(SearchAssetsText));
            }
        }

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>
        /// The model.
        /// </value>
        public OrderItemListModel Model
        {
            get => _model;
            set
            {
                _model = value;
                OnPropertyChanged(nameof(Model));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expanded view.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is expanded view; otherwise, <c>false</c>.
        /// </value>
        public bool IsExpandedView
        {
            get => _isExpandedView;
            set
            {
                _isExpandedView = value;
                OnPropertyChanged(nameof(IsExpandedView));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is apply available.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is apply available; otherwise, <c>false</c>.
        /// </value>
        public bool IsApplyAvailable
        {
            get => _isApplyAvailable;
            set
            {
                _isApplyAvailable = value;
                OnPropertyChanged(nameof(IsApplyAvailable));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is private comments visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is private comments visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsPrivateCommentsVisible
        {
            get => _isPrivateCommentsVisible;
            set
            {
                _isPrivateCommentsVisible = value;
                OnPropertyChanged(nameof(IsPrivateCommentsVisible));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is work details visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is work details visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsWorkDetailsVisible
        {
            get => _isWorkDetailsVisible;
            set
            {
                _isWorkDetailsVisible = value;
                OnPropertyChanged(nameof(IsWorkDetailsVisible));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is order reports visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is order reports visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsOrderReportsVisible
        {
            get => _isOrderReportsVisible;
            set
            {
                _isOrderReportsVisible = value;
                OnPropertyChanged(nameof(IsOrderReportsVisible));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is order notes available.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is order notes available; otherwise, <c>false</c>.
        /// </value>
        public bool IsOrderNotesAvailable
        {
            get => _isOrderNotesAvailable;
            set
            {
                _isOrderNotesAvailable = value;
                OnPropertyChanged(nameof(IsOrderNotesAvailable));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is parts charges visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is parts charges visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsPartsChargesVisible
        {
            get => _isPartsChargesVisible;
            set
            {
                _isPartsChargesVisible = value;
                OnPropertyChanged(nameof(IsPartsChargesVisible));
            }
        }

        /// <summary>
        /// Gets or sets the map icon source.
        /// </summary>
        /// <value>
        /// The map icon source.
        /// </value>
        public string MapIconSource
        {
            get => _mapIconSource;
            set
            {
                _mapIconSource = value;
                OnPropertyChanged(nameof(MapIconSource));
            }
        }

        /// <summary>
        /// Gets the show hide private comments command.
        /// </summary>
        /// <value>
        /// The show hide private comments command.
        /// </value>
        public SydabexCommand ShowHidePrivateCommentsCommand
        {
            get
            {
                return _showHidePrivateCommentsCommand ?? (_showHidePrivateCommentsCommand = new SydabexCommand(() =>
                {
                    IsPrivateCommentsVisible = !IsPrivateCommentsVisible;
                }));
            }
        }

        /// <summary>
        /// Gets the show hide work details command.
        /// </summary>
        /// <value>
        /// The show hide work details command.
        /// </value>
        public SydabexCommand ShowHideWorkDetailsCommand
        {
            get
            {
                return _showHideWorkDetailsCommand ?? (_showHideWorkDetailsCommand = new SydabexCommand(() =>
                {
                    IsWorkDetailsVisible = !IsWorkDetailsVisible;
                }));
            }
        }

        /// <summary>
        /// Gets the show hide order reports command.
        /// </summary>
        /// <value>
        /// The show hide order reports command.
        /// </value>
        public SydabexCommand ShowHideOrderReportsCommand
        {
            get
            {
                return _showHideOrderReportsCommand ?? (_showHideOrderReportsCommand = new SydabexCommand(() =>
                {
                    IsOrderReportsVisible = !IsOrderReportsVisible;
                }));
            }
        }

        /// <summary>
        /// Gets the show hide parts charges command.
        /// </summary>
        /// <value>
        /// The show hide parts charges command.
        /// </value>
        public SydabexCommand ShowHidePartsChargesCommand
        {
            get
            {
                return _showHidePartsChargesCommand ?? (_showHidePartsChargesCommand = new SydabexCommand(() =>
                {
                    IsPartsChargesVisible = !IsPartsChargesVisible;
                }));
            }
        }

        /// <summary>
        /// Gets the service order technician comments update command.
        /// </summary>
        /// <value>
        /// The order technician comments update command.
        /// </value>
        public SydabexCommand ServiceOrderTechnicianCommentsUpdateCommand
        {
            get
            {
                return _serviceOrderTechnicianCommentsUpdateCommand ?? (_serviceOrderTechnicianCommentsUpdateCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        await Model.UpdateServiceOrderTechnicianCommentAsync(ServiceOrderId);

                        await NavigationService.AlertAsync(Resource.OrderItems_CommentSaved, string.Empty, string.Empty);
                    });
                }));
            }
        }

        /// <summary>
        /// Gets the service order private comments update command.
        /// </summary>
        /// <value>
        /// The order private comments update command.
        /// </value>
        public SydabexCommand ServiceOrderPrivateCommentsUpdateCommand
        {
            get
            {
                return _serviceOrderPrivateCommentsUpdateCommand ?? (_serviceOrderPrivateCommentsUpdateCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        if(await Model.UpdateServiceOrderPrivateCommentAsync(ServiceOrderId))
                        {
                            await NavigationService.AlertAsync(Resource.OrderItems_CommentSaved, string.Empty, string.Empty);
                        }
                    });
                }));
            }
        }

        /// <summary>
        /// Gets the load order items command.
        /// </summary>
        /// <value>
        /// The load order items command.
        /// </value>
        public SydabexCommand LoadOrderItemsCommand
        {
            get
            {
                return _loadOrderItemsCommand ?? (_loadOrderItemsCommand = new SydabexCommand(async () =>
                {
                    // IsBusy is not reset if loading throws, because there is no try/finally.
                    IsBusy = true;

                    await Model.LoadOrderItemsAsync();

                    IsBusy = false;
                }, () =>
                {
                    return true;
                }));
            }
        }

        /// <summary>
        /// Opens the employee list.
        /// </summary>
        /// <value>
        /// The open employee list.
        /// </value>
        public SydabexCommand OpenEmployeeListCommand
        {
            get
            {
                return _openEmployeeListCommand ?? (_openEmployeeListCommand = new SydabexCommand(async () =>
                {
                    if (Model.OrderInfoModel == null) return;

                    var navigationModel = new EmployeeContactsPopupNavigationModel
                    {
                        CompanyId = Model.OrderInfoModel.ClientCompanyId
                    };

                    await NavigationService.PushPopupAsync<EmployeeContactsPopupViewModel>(navigationModel);

                }, () =>
                {
                    return true;
                }));
            }
        }

        /// <summary>
        /// Gets the open client address command.
        /// </summary>
        /// <value>
        /// The open client address command.
        /// </value>
        public SydabexCommand OpenClientAddressCommand
        {
            get
            {
                return _openClientAddressCommand ?? (_openClientAddressCommand = new SydabexCommand(async () =>
                {
                    // The placemark takes the country of the address's state, which this checks.
                    if (Model?.OrderInfoModel?.ShippingAddress?.State?.Country == null) return;

                    var placemark = new Placemark
                    {
                        CountryName = Model.OrderInfoModel.ShippingAddress.State.Country.Name,
                        AdminArea = Model.OrderInfoModel.ShippingAddress.State.Name,
                        Thoroughfare = Model.OrderInfoModel.ShippingAddress.Address1,
                        SubThoroughfare = Model.OrderInfoModel.ShippingAddress.Address2,
                        Locality = Model.OrderInfoModel.ShippingAddress.City,
                        PostalCode = Model.OrderInfoModel.ShippingAddress.ZipPostalCode
                    };

                    var options = new MapLaunchOptions { Name = Model.ClientShippingAddress };
                    await Xamarin.Essentials.Map.OpenAsync(placemark, options);
                }));
            }
        }

        /// <summary>
        /// Gets the search assets text command.
        /// </summary>
        /// <value>
        /// The search assets text command.
        /// </value>
        public SydabexCommand SearchAssetsTextCommand
        {
            get
            {
                return _searchAssetsTextCommand ?? (_searchAssetsTextCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        // this filters the already exising items on the order to later remove them
                        // from the result list of the search (if there is any)
                        var filteredAssets = Model.FilterOrderItems(SearchAssetsText, Model.GetFilteredServiceOrderItems());

                        // this updates the ServiceOrderItemList with the filtered items above (which need to be removed from
                        // the filtered section).
                        Model.UpdateServiceOrderItems(filteredAssets);

                        // find the assets in the client's companies
                        var searchedClietnAssets = await DependencyResolver.Resolve<IAssetService>().GetClientAssetViewsAsync(Model.OrderInfoModel.ClientCompanyId, SearchAssetsText);

                        // filter out the search results that are already in the order
                        _clientAssetViews = searchedClietnAssets.Where(item => !filteredAssets.Select(item2 => item2.AssetSerialNumber).Contains(item.SerialNumber))
                                                                .Where(item => !filteredAssets.Select(item2 => item2.AssetTag).Contains(item.AssetTag))
                                                                .Where(item => !filteredAssets.Select(item2 => item2.EquipmentId).Contains(item.EquipmentId)).ToObservableCollection();
                        
                        // dispaly the number of search results found (i.e. remaining after removing order items)
                        ClientAssetViewsCount = EnumerableExtensions.IsAny(_clientAssetViews) && SearchAssetsText.IsNotNullOrWhiteSpace() ? _clientAssetViews.Count.ToString() : string.Empty;

                    }, showShadowAnimation: false);
                }));
            }
        }

        /// <summary>
        /// Gets the toggle completed items command.
        /// </summary>
        /// <value>
        /// The toggle completed items command.
        /// </value>
        public SydabexCommand ToggleCompletedItemsCommand
        {
            get
            {
                return _toggleCompletedItemsCommand ?? (_toggleCompletedItemsCommand = new SydabexCommand(() =>
                {
                    Model.ShowHideCompletedItems();
                    Model.BuildItemList();
                }));
            }
        }

        /// <summary>
        /// Gets the toggle assigned to others items command.
        /// </summary>
        /// <value>
        /// The toggle assigned to others items command.
        /// </value>
        public SydabexCommand ToggleAssignedToOthersItemsCommand
        {
            get
            {
                return _toggleAssignedToOthersItemsCommand ?? (_toggleAssignedToOthersItemsCommand = new SydabexCommand(() =>
                {
                    Model.ShowHideAssignedToOthersItems();
                    Model.BuildItemList();
                }));
            }
        }

        /// <summary>
        /// Gets the expand shrink view command.
        /// </summary>
        /// <value>
        /// The expand shrink view command.
        /// </value>
        public SydabexCommand ExpandShrinkViewCommand
        {
            get
            {
                return _expandShrinkViewCommand ?? (_expandShrinkViewCommand = new SydabexCommand(() =>
                {
                    IsExpandedView = !IsExpandedView;
                }));
            }
        }

        /// <summary>
        /// Gets the show order part popup command.
        /// </summary>
        /// <value>
        /// The show order part popup command.
        /// </value>
        public Command<OrderPartDataModel> ShowOrderPartPopupCommand
        {
            get
            {
                return _showOrderPartPopupCommand ?? (_showOrderPartPopupCommand = new Command<OrderPartDataModel>(async (model) =>
                {
                    await ExecuteAsync(async () =>
                    {
                        if (model == null) return;

                        var navigationModel = new OrderPartPopupViewNavigationModel
                        {
                            OrderPartDataModel = model
                        };

                        await NavigationService.NavigateToAsync<OrderPartPopupViewModel>(navigationModel);
                    });
                }));
            }
        }

        /// <summary>
        /// Gets the delete order part command.
        /// </summary>
        /// <value>
        /// The delete order part command.
        /// </value>
        public Command<int> DeleteOrderPartCommand
        {
            get
            {
                return _deleteOrderPartCommand ?? (_deleteOrderPartCommand = new Command<int>(async (serviceOrderPartId) =>
                {
                    await ExecuteAsync(async () =>
                    {
                        await ProcessPartsChargesDelete(serviceOrderPartId);
                    });
                }));
            }
        }

        /// <summary>
        /// Gets the back to order list command.
        /// </summary>
        /// <value>
        /// The back to order list command.
        /// </value>
        public SydabexCommand BackToOrderListCommand
        {
            get
            {
                return _backToOrderListCommand ?? (_backToOrderListCommand = new SydabexCommand(async () =>
                {
                    await NavigationService.NavigateWithoutHistoryAsync<OrdersListViewModel>();
                }));
            }
        }

        /// <summary>
        /// Gets the select order item command.
        /// </summary>
        /// <value>
        /// The select order item command.
        /// </value>
        public Command<OrderItemModel> SelectOrderItemCommand
        {
            get
            {
                return _selectOrderItemCommand ?? (_selectOrderItemCommand = new Command<OrderItemModel>(async (orederItem) =>
                {
                    await ExecuteAsync(async () =>
                    {
                        if (orederItem == null) return;

                        // The selected item is also stored in settings so other screens can read
                        // the current order item.
                        Settings.CurrentServiceOrderItemId = orederItem.ServiceOrderItemId;

                        var navigationModel = new ChecklistViewNavigationModel
                        {
                            ServiceOrderItemId = orederItem.ServiceOrderItemId,
                            DisplayAssetPriorityModel = Model.DisplayAssetPriorityModel
                        };

                        await NavigationService.NavigateToAsync<ChecklistViewModel>(navigationModel);
                    });
                }));
            }
        }

        /// <summary>
        /// Gets the show add to service agreement popup command.
        /// </summary>
        /// <value>
        /// The show add to service agreement popup command.
        /// </value>
        public Command<OrderItemModel> ShowAddToServiceAgreementPopupCommand
        {
            get
            {
                return _showAddToServiceAgreementPopupCommand ?? (_showAddToServiceAgreementPopupCommand = new Command<OrderItemModel>(async (orderItem) =>
                {
                    await ExecuteAsync(async () =>
                    {
                        if (orderItem == null) return;

                        var navigationModel = new AddAssetToAgreementPopupViewNavigationModel
                        {
                            ServiceOrderId = this.ServiceOrderId,
                            ServiceOrderItemServiceId = orderItem.ServiceOrderItemId,
                            MasterAgreementId = Model.MasterAgreementId.Value,
                            ClientCompanyId = Model.OrderInfoModel.ClientCompanyId,
                            AssetId = orderItem.AssetId
                        };

                        await NavigationService.PushPopupAsync<AddAssetToAgreementPopupViewModel>(navigationModel);
                    });
                }));
            }
        }

        /// <summary>
        /// Gets the change work status command.
        /// </summary>
        /// <value>
        /// The change work status command.
        /// </value>
        public Command<OrderItemModel> ChangeWorkStatusCommand
        {
            get
            {
                return _changeWorkStatusCommand ?? (_changeWorkStatusCommand = new Command<OrderItemModel>(async (item) =>
                {
                    await ExecuteAsync(async () =>
                    {
                        // No null check here, unlike the other item commands; a null item throws
                        // inside ExecuteAsync.
                        var navigationModel = new OrderItemWorkStatusPopupViewNavigationModel
                        {
                            ServiceOrderItemId = item.ServiceOrderItemId
                        };

                        await NavigationService.PushPopupAsync<OrderItemWorkStatusPopupViewModel>(navigationModel);
                    });
                }));
            }
        }

        /// <summary>
        /// Gets the add client signature command.
        /// </summary>
        /// <value>
        /// The add client signature command.
        /// </value>
        public SydabexCommand AddClientSignatureCommand
        {
            get
            {
                return _addClientSignatureCommand ?? (_addClientSignatureCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        var navigationModel = new AddSignaturePopupViewNavigationModel
                        {
                            ServiceOrderId = ServiceOrderId,
                            IsVendorSignature = false
                        };

                        await NavigationService.PushPopupAsync<AddSignaturePopupViewModel>(navigationModel);
                    });
                }));
            }
        }

        /// <summary>
        /// Gets the add vendor signature command.
        /// </summary>
        /// <value>
        /// The add vendor signature command.
        /// </value>
        public SydabexCommand AddVendorSignatureCommand
        {
            get
            {
                return _addVendorSignatureCommand ?? (_addVendorSignatureCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        var navigationModel = new AddSignaturePopupViewNavigationModel
                        {
                            ServiceOrderId = ServiceOrderId,
                            IsVendorSignature = true
                        };

                        await NavigationService.PushPopupAsync<AddSignaturePopupViewModel>(navigationModel);
                    });
                }));
            }
        }

        /// <summary>
        /// Shows the asset search popup command.
        /// </summary>
        /// <value>
        /// The show asset search popup command.
        /// </value>
        public SydabexCommand ShowAssetSearchPopupCommand
        {
            get
            {
                return _showAssetSearchPopupCommand ?? (_showAssetSearchPopupCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        var navigationModel = new AssetSearchPopupViewNavigationModel
                        {
                            ClientCompanyId = Model.OrderInfoModel.ClientCompanyId,
                            ServiceOrderId = Model.ServiceOrderId,
                            SearchResultAssetViews = _clientAssetViews,
                            SearchString = SearchAssetsText,
                            ExistingAssetViews = Model.GetFilteredServiceOrderItems(),
                        };

                        await NavigationService.PushPopupAsync<AssetSearchPopupViewModel>(navigationModel);
                    });
                }));
            }
        }

        /// <summary>
        /// Gets the generate order report command.
        /// </summary>
        /// <value>
        /// The generate order report command.
        /// </value>
        public Command<ReportDefinitionDataModel> GenerateOrderReportCommand
        {
            get
            {
                return _generateOrderReportCommand ?? (_generateOrderReportCommand = new Command<ReportDefinitionDataModel>(async (report) =>
                {
                    await ExecuteAsync(async () => 
                        {
                            await GenerateReportAsync(report);

                        }, showShadowAnimation: false);
                }));
            }
        }

        /// <summary>
        /// Gets the regenerate order report command.
        /// </summary>
        /// <value>
        /// The regenerate order report command.
        /// </value>
        public Command<OrderItemReportNameView> RegenerateOrderReportCommand
        {
            get
            {
                return _regenerateOrderReportCommand ?? (_regenerateOrderReportCommand = new Command<OrderItemReportNameView>(async (reportName) =>
                {
                    await ExecuteAsync(async () =>
                    {
                        var message = Resource.Reports_RegenerateDocument;

                        var navigationModel = new AlertViewNavigationModel
                        {
                            Message = message,
                            IsConfirmationAlert = true,
                            AcceptDelegate = async () =>
                            {
                                await ExecuteAsync(async () =>
                                {
                                    var reportModel = await GetReportModelForRegenerateAsync(reportName.FileName);
                                    // A file whose name no longer matches any available report
                                    // definition cannot be regenerated, so only an alert is shown.
                                    if (reportModel == null)
                                    {
                                        await NavigationService.AlertAsync(Resource.Reports_MissingReport, string.Empty, string.Empty);
                                    }
                                    else
                                    {
                                        await GenerateReportAsync(reportModel);
                                    }

                                }, showShadowAnimation: false);
                            }
                        };

                        await NavigationService.PushPopupAsync<Mobile.Mvvm.ViewModels.Alerts.AlertViewModel>(navigationModel);

                    }, showShadowAnimation: false);
                }));
            }
        }

        /// <summary>
        /// Gets the remove order report command.
        /// </summary>
        /// <value>
        /// The remove order report command.
        /// </value>
        public Command<OrderItemReportNameView> RemoveOrderReportCommand
        {
            get
            {
                return _removeOrderReportCommand ?? (_removeOrderReportCommand = new Command<OrderItemReportNameView>(async (reportName) =>
                {
                    await ExecuteAsync(async () =>
                    {
                        // build a confirmation message
                        var message = string.Format(Resource.Reports_RemoveDocument, reportName.FileName);

                        var navigationModel = new AlertViewNavigationModel
                        {
                            Message = message,
                            IsConfirmationAlert = true,
                            AcceptDelegate = async () =>
                            {
                                await ExecuteAsync(async () =>
                                {
                                    // Report files live under the order's "ServiceOrder" report
                                    // folder; the same folder is used when a report file is
                                    // opened.
                                    var path = FilePathUtils.GetReportFolderPath("ServiceOrder", Model.ServiceOrderId);
                                    await DependencyResolver.Resolve<IFileService>().RemoveFileAsync(path, reportName.FileName);
                                    // The list is reloaded so that the removed file disappears
                                    // from the screen.
                                    Model.LoadReportList();

                                }, showShadowAnimation: false);
                            }
                        };

                        await NavigationService.PushPopupAsync<Mobile.Mvvm.ViewModels.Alerts.AlertViewModel>(navigationModel);

                    }, showShadowAnimation: false);
                }));
            }
        }

        /// <summary>
        /// Gets the report file model for regenerate.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        private async Task<ReportDefinitionDataModel> GetReportModelForRegenerateAsync(string fileName)
        {
            var reportNameService = DependencyResolver.Resolve<IReportNameService>();

            ReportDefinitionDataModel report = null;

            // Each available report is matched by composing its file name for this order and
            // comparing it exactly with the chosen file name; the last match wins, and null means
            // no report definition produces that name.
            foreach (var item in Model.AvailableReportsList.ToList())
            {
                var name = await reportNameService.ComposeOrderReportFileNameAsync(item.ReportDefinitionId, ServiceOrderId);

                // The comparison is an ordinal, case-sensitive string match on the first item of
                // the returned tuple.
                if (name.Item1.Equals(fileName)) report = item;
            }

            return report;
        }

        /// <summary>
        /// Generates the report asynchronous.
        /// </summary>
        /// <param name="report">The report.</param>
        private async Task GenerateReportAsync(ReportDefinitionDataModel report)
        {
            var reportDefinitionId = report.ReportDefinitionId;
            switch (report.ReportType.ToReportTypeGroup())
            {
                case ReportTypeGroup.AssetDetailReport:
                    await DependencyResolver.Resolve<IAssetDetailFacade>().GenerateReportsByOrderAsync(Model.ServiceOrderId, Model.ServiceOrderItemsList.Select(item => item.ServiceOrderItemId).ToArray(), reportDefinitionId);
                    break;
                case ReportTypeGroup.AssetSummaryReport:
                    // in case this is an asset summary report, and need asset labels, we must change the flow
                    // a little bit.
                    if (report.HorizontalCount > Constants.Numbers.ONE || report.VerticalCount > Constants.Numbers.ONE)
                    {
                        var navigationModel = new LabelSettingsPopupViewNavigationModel
                        {
                            // Labels across the sheet are its columns, labels down its rows, as the sheet is laid out.
                            AvailableColumnCount = report.HorizontalCount ?? Constants.Numbers.ONE,
                            AvailableRowCount = report.VerticalCount ?? Constants.Numbers.ONE,
                            ReportDefinition = reportDefinitionId,
                            OrderLevelReport = true
                        };
                        await NavigationService.PushPopupAsync<LabelSettingsPopupViewModel>(navigationModel);
                        // Returns early, so the report list is not reloaded here; the message
                        // handler reloads it once the labels are generated.
                        return;
                    }
                    else
                    {
                        // One-cell layouts generate right away with no label position or size.
                        await DependencyResolver.Resolve<IAssetSummaryFacade>().GenerateReportByOrderAsync(reportDefinitionId, null, null, ServiceOrderId);
                    }

                    break;
                case ReportTypeGroup.SummaryReport:
                    await DependencyResolver.Resolve<IOrderSummaryFacade>().GenerateReportByOrderAsync(reportDefinitionId, Model.ServiceOrderId);
                    break;
                case ReportTypeGroup.DetailReport:
                    await DependencyResolver.Resolve<IOrderDetailFacade>().GenerateReportByOrderAsync(reportDefinitionId, Model.ServiceOrderId);
                    break;
                default:
                    // Report types outside the four groups handled above raise here, and the
                    // report list is not reloaded.
                    throw new ArgumentOutOfRangeException(Resource.Sydabex_ReportDefinitions_InvalidReportType);
            }

            // Reloaded after every case that breaks out of the switch, so a newly generated file
            // shows in the list.
            Model.LoadReportList();
        }

        /// <summary>
        /// Gets the report file selected command.
        /// </summary>
        /// <value>
        /// The report file selected command.
        /// </value>
        public Command<OrderItemReportNameView> ReportFileSelectedCommand
        {
            get
            {
                return _reportFileSelectedCommand ?? (_reportFileSelectedCommand = new Command<OrderItemReportNameView>(async (item) =>
                {
                    await ExecuteAsync(async () =>
                    {
                        var fileSystem = DependencyResolver.Resolve<ISydabexFileSystem>();

                        // Full path is the order's report folder combined with the file name as
                        // listed.
                        var reportFileFullPath = System.IO.Path.Combine(FilePathUtils.GetReportFolderPath("ServiceOrder", Model.ServiceOrderId), item.FileName);

                        await fileSystem.LaunchFileAsync(reportFileFullPath);
                    });
                }));
            }
        }

        /// <summary>
        /// Gets the reassign service level command.
        /// </summary>
        /// <value>
        /// The reassign service level command.
        /// </value>
        public SydabexCommand ReassignServiceLevelCommand
        {
            get
            {
                return _reassignServiceLevelCommand ?? (_reassignServiceLevelCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        var navigationModel = new AlertViewNavigationModel
                        {
                            Message = Resource.ServiceOrder_ConfirmApplyServiceLevel,
                            Title = Resource.Common_Confirmation,
                            IsConfirmationAlert = true,
                            AcceptDelegate = async () =>
                            {
                                await ExecuteAsync(async () =>
                                {
                                    // find the work status pending items we are trying to update to get the service level for
                                    var orderItemIds = Model.ServiceOrderItemsList.Where(item => item.WorkStatus == WorkStatus.PendingService)
                                                                                 .Select(item => item.ServiceOrderItemId)
                                                                                 .ToArray();

                                    // call the service or reasign the service level on the service order items found in previous step
                                    await DependencyResolver.Resolve<ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces.IServiceOrderService>().ReassignServiceLevelAsync(Model.ServiceOrderId, orderItemIds);

                                    // load the order items after the reassign has been done so we can update the UI
                                    await Model.LoadOrderItemsAsync();

                                    // after getting the service items from the DB update the boolean that gauges whether the apply button should be 
                                    // visible or not on the UI (in case of 0 items in service_level_not_set work status, button should not be available)
                                    IsApplyAvailable = Model.ServiceOrderItemsList.Any(item => item.WorkStatus == WorkStatus.PendingService);

                                }, showShadowAnimation: false);
                            }
                        };

                        await NavigationService.PushPopupAsync<Mobile.Mvvm.ViewModels.Alerts.AlertViewModel>(navigationModel);

                    }, showShadowAnimation: false);
                }));
            }
        }

        /// <summary>
        /// Gets the add order task command.
        /// </summary>
        /// <value>
        /// The add order task command.
        /// </value>
        public Command<OrderTaskDataModel> AddOrderTaskCommand
        {
            get
            {
                return _addOrderTaskCommand ?? (_addOrderTaskCommand = new Command<OrderTaskDataModel>(async (view) =>
                {
                    await ExecuteAsync(async () =>
                    {
                        // After the task is saved, the entry form is reset to defaults and the
                        // list is reloaded so the new task appears with its stored id.
                        await _model.AddOrderTaskAsync(view);
                        AddOrderTaskView = OrderTaskDataModel.CreateDefaultTaskDetailViewModel();
                        await LoadOrderTasksAsync();
                    });
                }));
            }
        }

        /// <summary>
        /// Gets the add order part command.
        /// </summary>
        /// <value>
        /// The add order part command.
        /// </value>
        public SydabexCommand AddOrderPartCommand
        {
            get
            {
                return _addOrderPartCommand ?? (_addOrderPartCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        var navigationModel = new OrderPartPopupViewNavigationModel
                        {
                            ServiceOrderId = this.ServiceOrderId,
                            CurrencyId = this.CurrencyId
                        };

                        await NavigationService.NavigateToAsync<OrderPartPopupViewModel>(navigationModel);
                    });
                }));
            }
        }

        /// <summary>
        /// Gets the add charges page command.
        /// </summary>
        /// <value>
        /// The add charges page command.
        /// </value>
        public SydabexCommand AddChargesPageCommand
        {
            get
            {
                return _addChargesPageCommand ?? (_addChargesPageCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        var navigationModel = new AddChargesViewNavigationData
                        {
                            ServiceOrderId = this.ServiceOrderId,
                            CurrencyId = this.CurrencyId
                        };

                        await NavigationService.NavigateToAsync<AddChargesViewModel>(navigationModel);
                    });
                }));
            }
        }

        /// <summary>
        /// Gets the move up order task command.
        /// </summary>
        /// <value>
        /// The move up order task command.
        /// </value>
        public Command<OrderTaskDataModel> MoveUpOrderTaskCommand
        {
            get
            {
                return _moveUpOrderTaskCommand ?? (_moveUpOrderTaskCommand = new Command<OrderTaskDataModel>(async (view) =>
                {
                    await ExecuteAsync(async () =>
                    {
                        // If the view is not in the list, IndexOf gives -1 and the check below
                        // stops the move.
                        int currentIndex = OrderTaskViews.IndexOf(view);
                        // The first task cannot move up.
                        if (currentIndex <= 0) return;

                        var pervious = OrderTaskViews[currentIndex - 1];

                        OrderTaskViews[currentIndex] = pervious;
                        OrderTaskViews[currentIndex - 1] = view;

                        // The moved task and the neighbour it swapped with swap their TaskOrder,
                        // and both are stored.
                        (view.TaskOrder, pervious.TaskOrder) = (pervious.TaskOrder, view.TaskOrder);
                        await _model.UpdateOrderTaskAsync(view, false);
                        await _model.UpdateOrderTaskAsync(pervious, false);

                        // The collection is replaced with a copy so that bound views see a whole
                        // new list after the swap.
                        var orderTasks = new ObservableCollection<OrderTaskDataModel>(OrderTaskViews);
                        OrderTaskViews = orderTasks;
                    });
                }));
            }
        }

        /// <summary>
        /// Gets the move down order task command.
        /// </summary>
        /// <value>
        /// The move down order task command.
        /// </value>
        public Command<OrderTaskDataModel> MoveDownOrderTaskCommand
        {
            get
            {
                return _moveDownOrderTaskCommand ?? (_moveDownOrderTaskCommand = new Command<OrderTaskDataModel>(async (view) =>
                {
                    await ExecuteAsync(async () =>
                    {
                        // If the view is not in the list, IndexOf gives -1 and the swap below uses
                        // index -1.
                        int currentIndex = OrderTaskViews.IndexOf(view);
                        // The last task cannot move down.
                        if (currentIndex >= OrderTaskViews.Count - 1) return;

                        var next = OrderTaskViews[currentIndex + 1];

                        OrderTaskViews[currentIndex] = next;
                        OrderTaskViews[currentIndex + 1] = view;

                        // The moved task and the swapped neighbour swap their TaskOrder, and both
                        // are stored.
                        (view.TaskOrder, next.TaskOrder) = (next.TaskOrder, view.TaskOrder);
                        await _model.UpdateOrderTaskAsync(view, false);
                        await _model.UpdateOrderTaskAsync(next, false);

                        var orderTasks = new ObservableCollection<OrderTaskDataModel>(OrderTaskViews);
                        OrderTaskViews = orderTasks;
                    });
                }));
            }
        }

        /// <summary>
        /// Gets the delete order task command.
        /// </summary>
        /// <value>
        /// The delete order task command.
        /// </value>
        public Command<OrderTaskDataModel> DeleteOrderTaskCommand
        {
            get
            {
                return _deleteOrderTaskCommand ?? (_deleteOrderTaskCommand = new Command<OrderTaskDataModel>(async (view) =>
                {
                    await ExecuteAsync(async () => 
                    {
                        var navigationModel = new AlertViewNavigationModel
                        {
                            Message = Resource.ServiceOrder_OrderTask_DeleteConfirmationMessage,
                            IsConfirmationAlert = true,
                            AcceptDelegate = async () =>
                            {
                                // Runs only on confirmation; the list is reloaded so the deleted
                                // task disappears.
                                await _model.DeleteOrderTaskAsync(view.ServiceOrderTaskId);
                                await LoadOrderTasksAsync();
                            }
                        };

                        await NavigationService.PushPopupAsync<Mobile.Mvvm.ViewModels.Alerts.AlertViewModel>(navigationModel);
                    });
                }));
            }
        }

        /// <summary>
        /// Gets the update order task command.
        /// </summary>
        /// <value>
        /// The update order task command.
        /// </value>
        public Command<OrderTaskDataModel> UpdateOrderTaskCommand
        {
            get
            {
                return _updateOrderTaskCommand ?? (_updateOrderTaskCommand = new Command<OrderTaskDataModel>(async (view) =>
                {
                    await ExecuteAsync(async () =>
                    {
                        await _model.UpdateOrderTaskAsync(view, recalculateOrderPrices: true);
                    });
                }));
            }
        }

        /// <summary>
        /// Gets the update time spent command.
        /// </summary>
        /// <value>
        /// The update time spent command.
        /// </value>
        public Command<OrderTaskDataModel> UpdateTimeSpentCommand
        {
            get
            {
                return _updateTimeSpentCommand ?? (_updateTimeSpentCommand = new Command<OrderTaskDataModel>(async (view) =>
                {
                    await ExecuteAsync(async () =>
                    {
                        await _model.UpdateTimeSpentAsync(view);
                    });
                }));
            }
        }

        /// <summary>
        /// Gets the switch is hourly command.
        /// </summary>
        /// <value>
        /// The switch is hourly command.
        /// </value>
        public Command<OrderTaskDataModel> SwitchIsHourlyCommand
        {
            get
            {
                return _switchIsHourlyCommand ?? (_switchIsHourlyCommand = new Command<OrderTaskDataModel>(async (view) =>
                {
                    await ExecuteAsync(async () =>
                    {
                        view.IsHourly = !view.IsHourly;

                        // An unsaved task (id zero) only flips the flag locally; a saved one is
                        // written back at once.
                        if (view.ServiceOrderTaskId != default(int))
                        {
                            await _model.UpdateOrderTaskAsync(view, recalculateOrderPrices: true);
                        }
                    });
                }));
            }
        }

        /// <summary>
        /// Gets the update task detail command.
        /// </summary>
        /// <value>
        /// The update task detail command.
        /// </value>
        public Command<OrderTaskDataModel> UpdateTaskDetailCommand
        {
            get
            {
                return _updateTaskDetailCommand ?? (_updateTaskDetailCommand = new Command<OrderTaskDataModel>(async (view) =>
                {
                    await ExecuteAsync(async () => 
                    {
                        var value = await  NavigationService.DisplayActionSheet(null, Resource.Common_Cancel, null, OrderTaskCodes.ToArray());
                        // Cancel, or any answer that is not one of the listed codes, leaves the
                        // task untouched.
                        if (OrderTaskCodes.IndexOf(value) == -1) return;

                        // A chosen code is appended to existing details; when the details are
                        // null, empty or whitespace they are replaced by the code alone instead.
                        view.TaskDetails = !string.IsNullOrWhiteSpace(view.TaskDetails) ? (view.TaskDetails += _model.GetTaskDetailCode(value)) : _model.GetTaskDetailCode(value);
                        
                        // A task with the default id of zero has not been saved yet, so only the
                        // in-memory view changes; it is stored when it is added.
                        if (view.ServiceOrderTaskId != default(int))
                        {
                            await _model.UpdateOrderTaskAsync(view, false);
                        }
                    });
                }));
            }
        }

        /// <summary>
        /// Initializes the asynchronous.
        /// </summary>
        /// <param name="navigationData">The navigation data.</param>
        public override async Task InitializeAsync(INavigationData navigationData)
        {
            var parameter = navigationData.GetDataOfType<OrderItemsListViewNavigationData>();

            // The id goes to the view model, the model, the app settings and the parts model
            // before any loading, because the loads below read it.
            this.ServiceOrderId = parameter.ServiceOrderId;
            Model.ServiceOrderId = this.ServiceOrderId;
            Settings.CurrentServiceOrderId = ServiceOrderId;
            PartsCharges.ServiceOrderId = ServiceOrderId;

            // Task codes are composed before the first load so the action sheet in
            // UpdateTaskDetailCommand has its options.
            Execute(() =>
            {
                OrderTaskCodes = _model.ComposeTaskDetailValues();
            });

            // Items are loaded before order status is managed, and the currency comes last; the
            // ServiceOrderStatusChangedToReady handler repeats this same order.
            await ExecuteAsync(async () =>
            {
                await Model.LoadOrderItemsAsync();
                await LoadOrderTasksAsync();
                await PartsCharges.LoadOrderPartsAsync();

                await Model.ManageOrderStatusAsync();

                await InitializeOrderCurrencySymbolAsync();
            });

            // Read after loading, so OrderInfoModel must be set by then; private comments are
            // shown only for orders that are not internal.
            this.IsPrivateCommentsVisible = !Model.OrderInfoModel.Internal;
            this.IsOrderNotesAvailable = Model.OrderInfoModel.Instructions.IsNotNullOrWhiteSpace();
            this.IsWorkDetailsVisible = true;
            this.IsOrderReportsVisible = true;
            this.IsPartsChargesVisible = true;

            // Android and iOS take the icon from the app's root resources, while UWP and any other
            // platform take it from the Assets folder.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                case Device.iOS:
                    MapIconSource = "Apps_Google_Maps_icon.png";
                    break;
                case Device.UWP:
                default:
                    MapIconSource = "Assets/GoogleMapIcon.png";
                    break;
            }


            // Same rule as after a reassign: apply is available only when some item is pending
            // service.
            IsApplyAvailable = Model.ServiceOrderItemsList.Any(item => item.WorkStatus == WorkStatus.PendingService);

            // The base initialization runs last, after every property it might depend on is set.
            await base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Subscribes this instance.
        /// </summary>
        public override void Subscribe()
        {
            // Work status changes reload items and then re-evaluate the order status, without the
            // loading overlay.
            MessagingCenter.Subscribe<BaseViewModel, object>(this, MessagingEnum.WorkStatusUpdated.ToString("G"), async (sender, argument) =>
            {
                await ExecuteAsync(async () =>
                {
                    await Model.LoadOrderItemsAsync();

                    await Model.ManageOrderStatusAsync();

                }, showShadowAnimation: false);
            });

            MessagingCenter.Subscribe<BaseViewModel, int>(this, MessagingEnum.AssetAddedToOrder.ToString("G"), async (sender, assetId) =>
            {
                await ExecuteAsync(async () => 
                {
                    await Model.LoadOrderItemsAsync();

                    // Other screens are told that the orders changed, since adding an asset alters
                    // this order.
                    MessagingCenter.Send<BaseViewModel, bool>(this, MessagingEnum.ServiceOrdersUpdated.ToString("G"), true);

                }, showShadowAnimation: false);
            });

            // The tuple holds the label size and the start cell chosen in the label settings
            // popup; these finish the asset summary generation that GenerateReportAsync deferred.
            MessagingCenter.Subscribe<BaseViewModel, (int height, int width, int startingPosition)>(this, MessagingEnum.OrderLabelPrintStartingPositionAquired.ToString("G"), async (sender, startingPosition) =>
            {
                await ExecuteAsync(async () => 
                {
                    var assetSummaryFacade = DependencyResolver.Resolve<IAssetSummaryFacade>();

                    // Arguments are passed in the order starting position, width, height; the
                    // report definition is not passed here.
                    await assetSummaryFacade.GenerateReportByOrderAsync(startingPosition.startingPosition, startingPosition.width, startingPosition.height, ServiceOrderId);

                    Model.LoadReportList();

                }, showShadowAnimation: false);
            });

            MessagingCenter.Subscribe<BaseViewModel, OrderPartEditDataModel>(this, MessagingEnum.OrderPartEdited.ToString("G"), (sender, editedOrderPart) =>
            {
                PartsCharges.UpdateModifiedOrderPartInfo(editedOrderPart);
            });

            MessagingCenter.Subscribe<BaseViewModel, object>(this, MessagingEnum.OrderPartCreated.ToString("G"), async (sender, createdOrderPart) =>
            {
                await ExecuteAsync(async () =>
                {
                    await PartsCharges.LoadOrderPartsAsync();
                    
                });
            });

            MessagingCenter.Subscribe<BaseViewModel, (bool IsVendor, bool? IsPresent)>(this, MessagingEnum.OrderSignatureUpdated.ToString("G"), (sender, model) =>
            {
                // A null presence carries no new state, so the signature flags are left alone.
                if (model.IsPresent == null) return;

                if (model.IsVendor == true)
                {
                    Model.VendorSignaturePresent = model.IsPresent.Value;
                }
                else
                {
                    Model.ClientSignaturePresent = model.IsPresent.Value;
                }
            });

            // The argument is the id of the copied order: the app goes back to the order list and
            // then selects that id there.
            MessagingCenter.Subscribe<BaseViewModel, int>(this, MessagingEnum.ServiceOrderCopied.ToString("G"), async (sender, argument) =>
            {
                await ExecuteAsync(async () =>
                {
                    await NavigationService.NavigateWithoutHistoryAsync<OrdersListViewModel>();

                    MessagingCenter.Send<BaseViewModel, int>(this, MessagingEnum.ServiceOrderSelected.ToString("G"), argument);
                    MessagingCenter.Send<BaseViewModel, bool>(this, MessagingEnum.ServiceOrdersUpdated.ToString("G"), true);
                });
            });

            MessagingCenter.Subscribe<BaseViewModel>(this, MessagingEnum.ServiceOrderStatusChangedToReady.ToString("G"), async sender =>
            {
                await ExecuteAsync(async () =>
                {
                    await Model.LoadOrderItemsAsync();
                    await LoadOrderTasksAsync();
                    await PartsCharges.LoadOrderPartsAsync();

                    await Model.ManageOrderStatusAsync();

                    await InitializeOrderCurrencySymbolAsync();
                });
            });

            // AssetAddedToAgreementItem is subscribed here and unsubscribed below with the same
            // type arguments.
            MessagingCenter.Subscribe<BaseViewModel>(this, MessagingEnum.AssetAddedToAgreementItem.ToString("G"), async (sender) =>
            {
                await ExecuteAsync(async () =>
                {
                    await Model.LoadOrderItemsAsync();
                });
            });

            base.Subscribe();
        }

        /// <summary>
        /// Uns the subscribe.
        /// </summary>
        public override void UnSubscribe()
        {
            // Each unsubscribe must use the same sender and argument types as its subscribe;
            // otherwise the handler stays registered.
            MessagingCenter.Unsubscribe<BaseViewModel, object>(this, MessagingEnum.WorkStatusUpdated.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel>(this, MessagingEnum.AssetAddedToAgreementItem.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, int>(this, MessagingEnum.AssetAddedToOrder.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, OrderPartEditDataModel>(this, MessagingEnum.OrderPartEdited.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, object>(this, MessagingEnum.OrderPartCreated.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, (int height, int width, int startingPosition)>(this, MessagingEnum.OrderLabelPrintStartingPositionAquired.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, int>(this, MessagingEnum.ServiceOrderCopied.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel>(this, MessagingEnum.ServiceOrderStatusChangedToReady.ToString("G"));
        }

        /// <summary>
        /// Processes the parts charges delete.
        /// </summary>
        /// <param name="serviceOrderPartId">The service order part identifier.</param>
        /// <returns></returns>
        private async Task ProcessPartsChargesDelete(int serviceOrderPartId)
        {
            var message = Resource.Common_DeleteConfirmation;

            var navigationModel = new AlertViewNavigationModel
            {
                Message = message,
                IsConfirmationAlert = true,
                AcceptDelegate = async () =>
                {
                    // The part is deleted only when the confirmation is accepted.
                    await PartsCharges.DeleteOrderPartAsync(serviceOrderPartId);
                }
            };

            await NavigationService.PushPopupAsync<Mobile.Mvvm.ViewModels.Alerts.AlertViewModel>(navigationModel);
        }

        /// <summary>
        /// Loads the order tasks asynchronous.
        /// </summary>
        private async Task LoadOrderTasksAsync()
        {
            var orderTaskViews = await _model.GetOrderTaskViewsAsync();

            // TimeSpent arrives in hours and is shown in minutes, rounded to whole minutes: 1.25
            // hours becomes 75, and 0.337 hours (20.22 minutes) becomes 20.
            OrderTaskViews = orderTaskViews.Select(item => new OrderTaskDataModel
            {
                ServiceOrderTaskId = item.ServiceOrderTaskId,
                TimeSpent = Math.Round(item.TimeSpent * 60),
                Price = item.Price,
                TaskName = item.TaskName,
                TaskDetails = item.TaskDetails,
                IsHourly = item.IsHourly,
                FinishTime = item.FinishTime,
                StartTime = item.StartTime,
                TaskOrder = item.TaskOrder
            })
           .ToObservableCollection();
        }

        /// <summary>
        /// Inits the currency symbol.
        /// </summary>
        private async Task InitializeOrderCurrencySymbolAsync()
        {
            CurrencyId = await Model.GetCurrencyIdAsync(this.ServiceOrderId);
            // The currency id is cast straight to CurrencyType, so the stored id must match the
            // enum's values.
            var cultureName = CurrencyUtil.CurrencyCulture((CurrencyType)this.CurrencyId);
            // With no culture name for the currency, the invariant culture's generic currency sign
            // is used.
            CurrencySymbol = string.IsNullOrWhiteSpace(cultureName) ? CultureInfo.InvariantCulture.NumberFormat.CurrencySymbol
                                                                   : CultureInfo.GetCultureInfo(cultureName).NumberFormat.CurrencySymbol;
        }
    }
}
