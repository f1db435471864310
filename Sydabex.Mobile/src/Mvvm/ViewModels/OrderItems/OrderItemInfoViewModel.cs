/*
 * Drives the detail page of a single service order item. InitializeAsync takes the item id and the
 * asset priority model from the navigation data, maps the item's navigation view into
 * OrderItemNavigationDataModel, loads the item model, and then sets the browser link's visibility.
 * Navigation commands move to the previous item, the next item, or a searched item through helpers
 * inherited from OrderItemNavigationBaseViewModel. Other commands open popups for work status,
 * service level and service tag, reassign the service level, or return to the item list.
 * MessagingCenter handlers reload or patch Model when other view models report changes.
 */
#region Using Directives

using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Helpers;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.OrderItems;
using Sydabex.Mobile.Mvvm.Models.OrderItems;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.Orders.Interfaces;

using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;

using System.Threading.Tasks;
using Sydabex.Core.Utils;
using Xamarin.Forms;

#endregion


namespace Sydabex.Mobile.Mvvm.ViewModels.OrderItems
{
    public class OrderItemInfoViewModel : OrderItemNavigationBaseViewModel
    {
        #region  Fields

        /// <summary>
        /// Id of the item shown. It is set from the navigation data and reused for reloads and
        /// popups.
        /// </summary>
        private int _serviceOrderItemId;
        private bool _openOrderInBrowserVisible;
        /// <summary>
        /// Holds the previous and next item ids, their measurement batch ids and the item count,
        /// which the navigation commands read.
        /// </summary>
        private OrderItemNavigationDataModel _orderItemNavigationDataModel;
        private OrderItemInfoModel _model;
        private string _searchText;
        private SydabexCommand _changeWorkStatusCommand;
        private SydabexCommand _reassignServiceLevelCommand;
        private SydabexCommand _gotoOrderItemsCommand;
        private SydabexCommand _openOrderInBrowserCommand;
        private SydabexCommand _navigateToPreviousOrderItemCommand;
        private SydabexCommand _navigateToNextOrderItemCommand;
        private SydabexCommand _navigateToOrderItemByPosition;
        private SydabexCommand _openServiceLevelPopupCommand;
        private SydabexCommand _openEditServiceTagPopupCommand;
        /// <summary>
        /// Passed into every navigation helper call, so the target page receives the same priority
        /// display model.
        /// </summary>
        private DisplayAssetPriorityDataModel _displayAssetPriorityModel;
        #endregion
        #region Override Methods

        /// <summary>
        /// Base cleanup runs first. Both models are then disposed but stay referenced; only the
        /// navigation data is cleared.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            Model?.Dispose();
            DisplayAssetPriorityModel?.Dispose();
            OrderItemNavigationDataModel = null;
        }

        #endregion
        #region Constructors

        public OrderItemInfoViewModel()
        {
            Model = new OrderItemInfoModel();
            // InitializeAsync fetches the navigation view through this page model, so it must
            // exist before initialization.
            OrderItemInfoPageModel = new OrderItemInfoPageModel();
        }

        #endregion
        #region Properties

        public OrderItemInfoModel Model
        {
            get => _model;
            set
            {
                // If the value Equals the current one, no notification is raised.
                if (Equals(value, _model))
                {
                    return;
                }

                _model = value;
                OnPropertyChanged(nameof(Model));
            }
        }

        public DisplayAssetPriorityDataModel DisplayAssetPriorityModel
        {
            get => _displayAssetPriorityModel;
            set
            {
                if (Equals(value, _displayAssetPriorityModel))
                {
                    return;
                }

                _displayAssetPriorityModel = value;
                OnPropertyChanged(nameof(DisplayAssetPriorityModel));
            }
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                // Compares the strings by value, so typing the same text again does not notify.
                if (value == _searchText)
                {
                    return;
                }

                _searchText = value;
                OnPropertyChanged(nameof(SearchText));
            }
        }

        public OrderItemNavigationDataModel OrderItemNavigationDataModel
        {
            get => _orderItemNavigationDataModel;
            set
            {
                if (Equals(value, _orderItemNavigationDataModel))
                {
                    return;
                }

                _orderItemNavigationDataModel = value;
                OnPropertyChanged(nameof(OrderItemNavigationDataModel));
            }
        }

        #endregion
        #region  Commands

        public SydabexCommand NavigateToPreviousOrderItemCommand => _navigateToPreviousOrderItemCommand ?? (_navigateToPreviousOrderItemCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                // Requires a previous item, because .Value throws when PreviousOrderItemId is
                // null. A batch id of 0 is passed as null, so 0 becomes null and 27 stays 27.
                await NavigateToServiceOrderItemAsync(OrderItemNavigationDataModel.PreviousOrderItemId.Value,
                    DisplayAssetPriorityModel, OrderItemNavigationDataModel.PreviousItemAsFoundMeasurementBatchId == 0 ? null : OrderItemNavigationDataModel.PreviousItemAsFoundMeasurementBatchId, 
                    OrderItemNavigationDataModel.PreviousItemAsLeftMeasurementBatchId == 0 ? null : OrderItemNavigationDataModel.PreviousItemAsLeftMeasurementBatchId);
            }, showShadowAnimation: false);
        }));

        public SydabexCommand OpenEditServiceTagPopupCommand => _openEditServiceTagPopupCommand ?? (_openEditServiceTagPopupCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                // Seeds the popup with the current tag, notes and vendor id. When a
                // ServiceTagUpdated message arrives, Subscribe copies the new values back into
                // Model.
                var editServiceTagPopupViewNavigationModel = new EditServiceTagPopupViewNavigationModel()
                {
                    ServiceOrderItemId = ServiceOrderItemId,
                    ServiceTag = Model.VendorTag,
                    ServiceNotes = Model.ServiceNotes,
                    AssetVendorId = Model.AssetVendorId
                };
                await NavigationService.PushPopupAsync<EditServiceTagPopupViewModel>(editServiceTagPopupViewNavigationModel);
            }, showShadowAnimation: false);
        }));

        public SydabexCommand NavigateToOrderItemBySearchTextCommand => _navigateToOrderItemByPosition ?? (_navigateToOrderItemByPosition = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                // Handles three cases. Empty text reloads the current item. A number from 1 to
                // ItemsCount goes to the item at that position. Anything else is searched as text.
                // For example, with 12 items, "5" opens position 5, while "0", "13" or " " are
                // searched as text.
                if (string.IsNullOrEmpty(SearchText))
                {
                    var serviceOrderItemId = Model.ServiceOrderItemId;
                    await NavigateToServiceOrderItemAsync(serviceOrderItemId, DisplayAssetPriorityModel);
                    return;
                }
                else if (int.TryParse(SearchText, out var ordernumber) && ordernumber <= OrderItemNavigationDataModel.ItemsCount && ordernumber > 0)
                {
                    await NavigateToServiceOrderItemBySequentialNumber(Model.ServiceOrderId, ordernumber, DisplayAssetPriorityModel);
                }
                else
                {
                    await NavigateToServiceOrderItemBySearchText(Model.ServiceOrderId, SearchText, DisplayAssetPriorityModel);
                }
            }, showShadowAnimation: false);
        }));

        public SydabexCommand NavigateToNextOrderItemCommand => _navigateToNextOrderItemCommand ?? (_navigateToNextOrderItemCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                // Same rules as the previous-item command: NextOrderItemId must have a value, and
                // a batch id of 0 becomes null.
                await NavigateToServiceOrderItemAsync(OrderItemNavigationDataModel.NextOrderItemId.Value, 
                    DisplayAssetPriorityModel, OrderItemNavigationDataModel.NextItemAsFoundMeasurementBatchId == 0 ? null : OrderItemNavigationDataModel.NextItemAsFoundMeasurementBatchId,
                    OrderItemNavigationDataModel.NextItemAsLeftMeasurementBatchId == 0 ? null : OrderItemNavigationDataModel.NextItemAsLeftMeasurementBatchId);
            }, showShadowAnimation: false);
        }));

        public SydabexCommand ChangeWorkStatusCommand => _changeWorkStatusCommand ?? (_changeWorkStatusCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                var navData = new OrderItemWorkStatusPopupViewNavigationModel { ServiceOrderItemId = ServiceOrderItemId };
                await NavigationService.PushPopupAsync<OrderItemWorkStatusPopupViewModel>(navData);
                // Reloads the status level info once the popup push has completed, so the page
                // shows any change it made.
                await Model.LoadStatusLevelInfoAsync(Model.ServiceOrderItemId);
            });
        }));

        public SydabexCommand ReassignServiceLevelCommand => _reassignServiceLevelCommand ?? (_reassignServiceLevelCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                // Reassigns the service level for this item alone by sending a one-element array.
                // It then broadcasts ServiceLevelUpdated with this view model as the argument.
                await DependencyResolver.Resolve<IServiceOrderService>().ReassignServiceLevelAsync(Model.ServiceOrderId, new[] {Model.ServiceOrderItemId});
                MessagingCenter.Send<BaseViewModel, object>(this, MessagingEnum.ServiceLevelUpdated.ToString("G"), this);
            });
        }));

        public SydabexCommand OpenServiceLevelPopupCommand => _openServiceLevelPopupCommand ?? (_openServiceLevelPopupCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                // The popup receives only the item id.
                var changeServiceLevelPopupViewNavigationModel = new ChangeServiceLevelPopupViewNavigationModel() { ServiceOrderItemId = ServiceOrderItemId };
                await NavigationService.PushPopupAsync<ChangeServiceLevelPopupViewModel>(changeServiceLevelPopupViewNavigationModel);
            }, showShadowAnimation: false);
        }));

        public SydabexCommand GotoOrderItemsCommand => _gotoOrderItemsCommand ?? (_gotoOrderItemsCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                var ordersListNavigationDataModel = new OrderItemsListViewNavigationData
                {
                    ServiceOrderId = Model.ServiceOrderId
                };
                // Opens the item list for this item's parent order.
                await NavigationService.NavigateWithoutHistoryAsync<OrderItemsListViewModel>(ordersListNavigationDataModel);
            }, showShadowAnimation: false);
        }));

        #endregion
        /// <summary>
        /// Used by the popups and the reload handlers as the id of the item shown.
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

        #region Interface Impl.

        public override async Task InitializeAsync(INavigationData navigationData)
        {

            var data = navigationData.GetDataOfType<OrderItemInfoViewNavigationModel>();
            // The item id must be set first, because the navigation view fetch and the model load
            // both read it.
            ServiceOrderItemId = data.ServiceOrderItemId;
            // This fetch runs outside ExecuteAsync, so any failure here is not wrapped the way the
            // model load is.
            OrderItemNavigationDataModel = SydabexMapper.Map<Sydabex.Data.Views.Orders.ItemNavigationView, OrderItemNavigationDataModel>(await OrderItemInfoPageModel.GetServiceOrderItemNavigationViewAsync(ServiceOrderItemId));
            // Assigned before the load, because LoadModelAsync takes it.
            DisplayAssetPriorityModel = data.DisplayAssetPriorityModel;
            await ExecuteAsync(async () => { await Model.LoadModelAsync(ServiceOrderItemId, DisplayAssetPriorityModel); }, showShadowAnimation: false);
            // Unlike the header, this reads the order id from the loaded model. If the load left
            // ServiceOrderId at 0, the link stays hidden.
            OpenOrderInBrowserVisible = NetworkStatus.InternetAvailable() && Model.ServiceOrderId > 0;
            await base.InitializeAsync(navigationData);
        }

        #endregion
        #region Subscribe

        public override void Subscribe()
        {
            // Both this message and OrderItemInfoUpdated trigger a full reload with the current id
            // and priority model; the argument is ignored.
            MessagingCenter.Subscribe<BaseViewModel, object>(this, MessagingEnum.WorkStatusUpdated.ToString("G"), async (sender, argument) =>
            {
                await ExecuteAsync(async () => { await Model.LoadModelAsync(ServiceOrderItemId, DisplayAssetPriorityModel); }, showShadowAnimation: false);
            });

            MessagingCenter.Subscribe<BaseViewModel, object>(this, MessagingEnum.OrderItemInfoUpdated.ToString("G"), async (sender, argument) =>
            {
                await ExecuteAsync(async () => { await Model.LoadModelAsync(ServiceOrderItemId, DisplayAssetPriorityModel); }, showShadowAnimation: false);
            });

            MessagingCenter.Subscribe<BaseViewModel, string>(this, MessagingEnum.AssetSerialNumberChanged.ToString("G"), (sender, number) =>
            {
                ChangeAssetSerialNumber(number);
            });

            // MessagingCenter matches subscribers by message name and by exact argument type, so
            // senders must pass this named tuple type.
            MessagingCenter.Subscribe<BaseViewModel, (string ServiceTag, string ServiceNotes)>(this, MessagingEnum.ServiceTagUpdated.ToString("G"), (sender, items) =>
            {
                Model.VendorTag = items.ServiceTag;
                Model.ServiceNotes = items.ServiceNotes;
            });
        }

        public override void UnSubscribe()
        {
            // Each call repeats the type arguments of its matching Subscribe call; a mismatch
            // would leave that handler registered.
            MessagingCenter.Unsubscribe<BaseViewModel, object>(this, MessagingEnum.WorkStatusUpdated.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, object>(this, MessagingEnum.OrderItemInfoUpdated.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, string>(this, MessagingEnum.AssetSerialNumberChanged.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, (string ServiceTag, string ServiceNotes)>(this, MessagingEnum.ServiceTagUpdated.ToString("G"));
        }

        #endregion

        public bool OpenOrderInBrowserVisible
        {
            get => _openOrderInBrowserVisible;
            set
            {
                if (value == _openOrderInBrowserVisible)
                {
                    return;
                }

                _openOrderInBrowserVisible = value;
                OnPropertyChanged(nameof(OpenOrderInBrowserVisible));
            }
        }

        /// <summary>
        /// Same link as on the header page, built from the selected domain and the loaded Model's
        /// Guid.
        /// </summary>
        public SydabexCommand OpenOrderInBrowserCommand => _openOrderInBrowserCommand ?? (_openOrderInBrowserCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                var launcher = DependencyResolver.Resolve<ISydabexFileSystem>();
                string uri = $"{UrlUtils.ComposeBaseByDomainUrl(Settings.SelectedDomain)}/work/Orders/Info/{Model.Guid}";
                await launcher.LaunchUriAsync(uri);
            }, showShadowAnimation: false);
        }));

        /// <summary>
        /// Stores the raw input in SerialNumberChange. The displayed SerialNumber falls back to the
        /// asset's stored serial number when IsNotNullOrWhiteSpace is false; for example, "" shows
        /// AssetInfoView.AssetSerialNumber.
        /// </summary>
        private void ChangeAssetSerialNumber(string number)
        {
            Model.SerialNumberChange = number;
            Model.SerialNumber = number.IsNotNullOrWhiteSpace() ? number : Model.AssetInfoView.AssetSerialNumber;
        }
    }


}
