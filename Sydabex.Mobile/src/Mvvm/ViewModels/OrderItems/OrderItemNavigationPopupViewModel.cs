/*
 * Backs a popup for jumping to one order item. InitializeAsync maps the incoming
 * OrderItemNavigationData into OrderItemNavigationPopupDataModel, which the view binds to.
 * ClosePopupCommand only dismisses the popup. NavigateToOrderItemCommand first dismisses the popup
 * and then opens the chosen item through the inherited navigation helper.
 */
#region Using Directives

using Sydabex.Core.Helpers;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.OrderItems;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;

using System.Threading.Tasks;

#endregion

namespace Sydabex.Mobile.Mvvm.ViewModels.OrderItems
{
    public class OrderItemNavigationPopupViewModel : OrderItemNavigationBaseViewModel
    {
        #region Fields

        private OrderItemNavigationPopupDataModel _orderItemNavigationPopupDataModel;
        private SydabexCommand _closePopupCommand;
        private SydabexCommand _navigateToOrderItemCommand;

        #endregion

        #region Constructor

        public OrderItemNavigationPopupViewModel()
        {
            // Writes the field directly, without a notification, so bindings have a non-null model
            // before initialization.
            _orderItemNavigationPopupDataModel = new OrderItemNavigationPopupDataModel();
        }

        #endregion

        #region Properties

        #endregion

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            var data = navigationData.GetDataOfType<OrderItemNavigationData>();

            // Replaces the constructor's empty instance; the setter always raises a notification.
            OrderItemNavigationPopupDataModel = SydabexMapper.ToModel<OrderItemNavigationPopupDataModel>(data);
            await base.InitializeAsync(navigationData);
        }

        public OrderItemNavigationPopupDataModel OrderItemNavigationPopupDataModel
        {
            get => _orderItemNavigationPopupDataModel;
            set
            {
                _orderItemNavigationPopupDataModel = value;
                OnPropertyChanged(nameof(OrderItemNavigationPopupDataModel));
            }
        }

        public SydabexCommand ClosePopupCommand => _closePopupCommand ?? (_closePopupCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                // Only closes the popup; no data is returned to the opener.
                await NavigationService.PopPopupAsync();
            });
        }));

        public SydabexCommand NavigateToOrderItemCommand => _navigateToOrderItemCommand ?? (_navigateToOrderItemCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                // Closes the popup before navigating. It passes null as the priority model, unlike
                // the item page's commands, which pass their current one.
                await NavigationService.PopPopupAsync();
                await NavigateToServiceOrderItemAsync(OrderItemNavigationPopupDataModel.ServiceOrderItemId, null);
            });
        }));
    }
}
