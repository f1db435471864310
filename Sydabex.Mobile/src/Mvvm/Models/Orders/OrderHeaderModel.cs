/*
 * Loads the header summary for one service order from the orders service, which is resolved
 * through DependencyResolver, and exposes it as bindable properties. Each setter calls
 * OnPropertyChanged on every assignment, even when the value is unchanged. LoadModelAsync fetches
 * the header view and copies its fields. It then records the requested id and decides last whether
 * the order can be offered for completion. If the service returns no view, nothing is assigned, so
 * the properties keep whatever they held before.
 */
using System;
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Enums;
using Sydabex.Services.Services.Orders.Interfaces;

namespace Sydabex.Mobile.Mvvm.Models.Orders
{
    public class OrderHeaderModel : BaseModel
    {
        #region Private members

        private Guid _guid;
        private string _customOrderNumber;
        private string _clientCompanyName;
        private string _clientSiteName;
        private ServiceOrderStatus _orderStatus;
        private int _serviceOrderId;
        /// <summary>
        /// True only when the order status is not Ready and the service reports the order as ready
        /// to complete. Both conditions are evaluated in LoadModelAsync.
        /// </summary>
        private bool _isOrderCanBeReady;


        #endregion

        #region Public properties

        public System.Guid Guid
        {
            get { return _guid; }
            set
            {
                _guid = value;
                OnPropertyChanged("Guid");
            }
        }

        public string CustomOrderNumber
        {
            get { return _customOrderNumber; }
            set
            {
                _customOrderNumber = value;
                OnPropertyChanged("CustomOrderNumber");
            }
        }

        public string ClientSiteName
        {
            get { return _clientSiteName; }
            set
            {
                _clientSiteName = value;
                OnPropertyChanged("ClientSiteName");
            }
        }

        public string ClientCompanyName
        {
            get { return _clientCompanyName; }
            set
            {
                _clientCompanyName = value;
                OnPropertyChanged("ClientCompanyName");
            }
        }

        public Sydabex.Core.Lib.Enums.ServiceOrderStatus OrderStatus
        {
            get { return _orderStatus; }
            set
            {
                _orderStatus = value;
                OnPropertyChanged("OrderStatus");
            }
        }

        public int ServiceOrderId
        {
            get { return _serviceOrderId; }
            set
            {
                _serviceOrderId = value;
                OnPropertyChanged("ServiceOrderId");
            }
        }

        public bool IsOrderCanBeReady
        {
            get { return _isOrderCanBeReady; }
            set
            {
                _isOrderCanBeReady = value;
                OnPropertyChanged("IsOrderCanBeReady");
            }
        }
        #endregion

        /// <summary>
        /// Each call resolves the service afresh. Because the service is awaited, property change
        /// notifications fire on whatever context resumes the method after the await.
        /// </summary>
        public async Task LoadModelAsync(int serviceOrderId)
        {
            var ordersService = DependencyResolver.Resolve<IOrdersService>();

            var orderInfoHeaderView = await ordersService.GetOrderInfoHeaderViewAsync(serviceOrderId);
            // On a null view, no property changes and ServiceOrderId keeps the previous id rather
            // than the requested one.
            if (orderInfoHeaderView == null)
                return;


            Guid = orderInfoHeaderView.Guid;
            CustomOrderNumber = orderInfoHeaderView.CustomOrderNumber;
            ClientCompanyName = orderInfoHeaderView.ClientCompanyName;
            ClientSiteName = orderInfoHeaderView.ClientSiteName;
            OrderStatus = orderInfoHeaderView.OrderStatus;
            // The id comes from the argument, not the view, and is set only after a view was
            // found.
            ServiceOrderId = serviceOrderId;
            // The readiness query only runs when the order is not Ready yet; && short-circuits,
            // so a Ready order is not offered again and costs no service call.
            IsOrderCanBeReady = OrderStatus != ServiceOrderStatus.Ready && await ordersService.IsOrderReadyToCompleteAsync(serviceOrderId);
        }
    }
}
