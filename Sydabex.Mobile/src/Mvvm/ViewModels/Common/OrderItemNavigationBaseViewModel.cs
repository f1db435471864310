/*
 * Serves as a base view model for pages that open a service order item on the measurement tab the
 * user is already on. Derived view models resolve an item through the lookups on
 * OrderItemInfoPageModel, by sequential number or by search text. Both paths lead into
 * NavigateToServiceOrderItemAsync. That method reads the top page of the navigation stack to find
 * the current tab and navigates there without history. A search text that matches no item in the
 * given order is tried as a wider search instead, and a hit opens a popup with the item's order
 * details rather than navigating.
 */
using System;
using System.Threading.Tasks;
using Sydabex.Core.Exceptions;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Enums;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Models.OrderItems;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.Mvvm.NavigationModels;

namespace Sydabex.Mobile.Mvvm.ViewModels.Common
{
    public class OrderItemNavigationBaseViewModel : BaseViewModel
    {
        private OrderItemInfoPageModel _orderItemInfoPageModel;

        public OrderItemNavigationBaseViewModel()
        {
            OrderItemInfoPageModel = new OrderItemInfoPageModel();
        }

        public override void Cleanup()
        {
            base.Cleanup();
            // Drops the page model after base cleanup, and the setter raises PropertyChanged for
            // the null.
            OrderItemInfoPageModel = null;
        }

        public OrderItemInfoPageModel OrderItemInfoPageModel
        {
            get => _orderItemInfoPageModel;
            set
            {
                // Uses object.Equals, so an instance equal to the current one by an Equals
                // override counts as unchanged and raises no notification.
                if (Equals(value, _orderItemInfoPageModel))
                {
                    return;
                }

                _orderItemInfoPageModel = value;
                RaisePropertyChanged("OrderItemInfoPageModel");
            }
        }

        /// <summary>
        /// Stores the item id in Settings, then opens the tab that matches the current measurement
        /// page. The As Found and As Left tabs need a batch id, and without one they fall back to
        /// the checklist. For example, on the As Left tab with asLeftId null, the checklist opens.
        /// An enum value not handled here throws ArgumentOutOfRangeException.
        /// </summary>
        protected async Task NavigateToServiceOrderItemAsync(int orderItemId, DisplayAssetPriorityDataModel displayAssetPriorityValues, int? asFoundId = null, int? asLeftId = null)
        {
            Settings.CurrentServiceOrderItemId = orderItemId;
            MeasurementViewPage measurementViewPage = GetMeasurementViewPage();
            switch (measurementViewPage)
            {
                case MeasurementViewPage.Checklist:
                    var checkListModel = new ChecklistViewNavigationModel
                    {
                        ServiceOrderItemId = orderItemId,
                        DisplayAssetPriorityModel = displayAssetPriorityValues
                    };
                    await NavigationService.NavigateWithoutHistoryAsync<ChecklistViewModel>(checkListModel);
                    break;
                case MeasurementViewPage.AsFound:
                    if (!asFoundId.HasValue)
                    {
                        await NavigateToServiceOrderItemCheckListAsync(orderItemId, displayAssetPriorityValues);
                    }
                    else
                    {
                        var formAsFoundModel = new MeasurementFormViewNavigationModel()
                        {
                            ServiceOrderItemId = orderItemId,
                            MeasurementBatchType = MeasurementBatchType.AsFound,
                            MeasurementBatchId = asFoundId.Value,
                            SelectedBatchId = asFoundId,
                            DisplayAssetPriorityModel = displayAssetPriorityValues
                        };
                        await NavigationService.NavigateWithoutHistoryAsync<AsFoundFormViewModel>(formAsFoundModel);
                    }

                    break;
                case MeasurementViewPage.AsLeft:
                    if (!asLeftId.HasValue)
                    {
                        await NavigateToServiceOrderItemCheckListAsync(orderItemId, displayAssetPriorityValues);
                    }
                    else
                    {
                        var formAsLeftModel = new MeasurementFormViewNavigationModel()
                        {
                            ServiceOrderItemId = orderItemId,
                            MeasurementBatchType = MeasurementBatchType.AsLeft,
                            MeasurementBatchId = asLeftId.Value,
                            SelectedBatchId = asLeftId,
                            DisplayAssetPriorityModel = displayAssetPriorityValues
                        };
                        await NavigationService.NavigateWithoutHistoryAsync<AsLeftFormViewModel>(formAsLeftModel);
                    }
                    break;
                case MeasurementViewPage.PartsAndLabors:
                    var partsLaborModel = new PartsLaborViewNavigationModel()
                    {
                        ServiceOrderItemId = orderItemId,
                        DisplayAssetPriorityModel = displayAssetPriorityValues
                    };
                    await NavigationService.NavigateWithoutHistoryAsync<PartsLaborViewModel>(partsLaborModel);
                    break;
                case MeasurementViewPage.LabelsAndReports:
                    var labelsReportsModel = new LabelsReportsViewNavigationModel()
                    {
                        ServiceOrderItemId = orderItemId,
                        DisplayAssetPriorityModel = displayAssetPriorityValues
                    };
                    await NavigationService.NavigateWithoutHistoryAsync<LabelsReportsViewModel>(labelsReportsModel);
                    break;
                case MeasurementViewPage.Charges:
                    var chargesModel = new ChargesViewNavigationModel()
                    {
                        ServiceOrderItemId = orderItemId,
                        DisplayAssetPriorityModel = displayAssetPriorityValues
                    };
                    await NavigationService.NavigateWithoutHistoryAsync<ChargesViewModel>(chargesModel);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(measurementViewPage.ToString());
            }
        }

        protected async Task NavigateToServiceOrderItemBySequentialNumber(int serviceOrderId, int sequentialNumber, DisplayAssetPriorityDataModel displayAssetPriorityValues)
        {
            // Expects the lookup to return an id, since Value on a null int? throws. No batch ids
            // are passed, so an As Found or As Left tab falls back to the checklist.
            var orderItemId = (await OrderItemInfoPageModel.GetServiceOrderItemNavigationViewBySequentialNumberAsync(serviceOrderId, sequentialNumber)).OrderItemId.Value;

            await NavigateToServiceOrderItemAsync(orderItemId, displayAssetPriorityValues);
        }

        protected async Task NavigateToServiceOrderItemBySearchText(int serviceOrderId, string searchText,
            DisplayAssetPriorityDataModel displayAssetPriorityValues)
        {
            // GetValueOrDefault turns a null result into 0, so only a positive id counts as a
            // match inside this order.
            var searchedOrderItemId = (await OrderItemInfoPageModel.GetServiceOrderItemIdAsync(serviceOrderId, searchText)).GetValueOrDefault();

            if (searchedOrderItemId > 0)
            {
                await NavigateToServiceOrderItemAsync(searchedOrderItemId, displayAssetPriorityValues);
                return;
            }

            // The second search uses only the text, not the order id.
            var serviceOrderItemSearchView = await OrderItemInfoPageModel.GetServiceOrderItemSearchViewAsync(searchText);

            if (serviceOrderItemSearchView is null)
            {
                // Nothing found by either search is reported as a business error with the
                // item-not-found message.
                throw new BusinessException(Resources.Sydabex_ServiceOrder_ServiceOrderItemNotFound);
            }

            var navigationData = new OrderItemNavigationData()
            {
                ServiceOrderItemId = serviceOrderItemSearchView.ServiceOrderItemId,
                ServiceOrderId = serviceOrderItemSearchView.ServiceOrderId,
                CustomOrderNumber = serviceOrderItemSearchView.CustomOrderNumber,
                ItemIdentification = searchText
            };

            // Instead of navigating, the popup gets the found item's ids and custom order number
            // along with the text the user typed.
            await NavigationService.PushPopupAsync<OrderItemNavigationPopupViewModel>(navigationData, true);
        }

        /// <summary>
        /// Unlike the Checklist case above, this call passes two extra true flags to
        /// NavigateWithoutHistoryAsync.
        /// </summary>
        private async Task NavigateToServiceOrderItemCheckListAsync(int orderItemId, DisplayAssetPriorityDataModel displayAssetPriorityValues)
        {
            var checkListModel = new ChecklistViewNavigationModel
            {
                ServiceOrderItemId = orderItemId,
                DisplayAssetPriorityModel = displayAssetPriorityValues
            };
            await NavigationService.NavigateWithoutHistoryAsync<ChecklistViewModel>(checkListModel, true, true);
        }

        /// <summary>
        /// Reads the view model bound to the top page. If that page is not a measurement page, or
        /// has no current page set, the checklist is used.
        /// </summary>
        private MeasurementViewPage GetMeasurementViewPage()
        {
            var lastFormOpened = NavigationService.GetLastPageFromNavigationStack();
            var measurementViewModel = lastFormOpened.BindingContext as BaseMeasurementsViewModel;

            return measurementViewModel?.CurrentMeasurementViewPage ??
                   MeasurementViewPage.Checklist;
        }
    }
}
