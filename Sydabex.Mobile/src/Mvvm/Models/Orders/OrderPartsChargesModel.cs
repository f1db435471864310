/*
 * Holds the parts of one service order with their price totals and a visibility flag for display.
 * A caller sets ServiceOrderId, then calls LoadOrderPartsAsync, which maps each part view to an
 * OrderPartDataModel and computes the totals. DeleteOrderPartAsync and UpdateModifiedOrderPartInfo
 * then work on that loaded list. They look parts up by Id with First, so the list must be loaded
 * and contain the id, or First throws InvalidOperationException. Every change to the list ends by
 * recomputing Total, TotalDelivery and Subtotal.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Data.Views.Orders.OrderParts;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.DataModels.OrderParts;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.Helpers;
using Sydabex.Services.Services.Orders.Interfaces;
using Sydabex.Services.Services.OrderItemPart.Interfaces;

namespace Sydabex.Mobile.Mvvm.Models.Orders
{
    public class OrderPartsChargesModel : BaseModel
    {
        /// <summary>
        /// A plain auto-property with no change notification. It only selects which order
        /// LoadOrderPartsAsync fetches.
        /// </summary>
        public int ServiceOrderId { get; set; }

        /// <summary>
        /// Drops the list reference through the setter, which raises a notification before base
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            OrderParts = null;
            base.Dispose(disposing);
        }
        #region OrderPartsSection

        private ObservableCollection<OrderPartDataModel> _orderParts;

        public ObservableCollection<OrderPartDataModel> OrderParts
        {
            get { return _orderParts; }
            set
            {
                _orderParts = value;
                OnPropertyChanged("OrderParts");
            }
        }

        private bool _orderPartsVisible;

        public bool OrderPartsVisible
        {
            get { return _orderPartsVisible; }
            set
            {
                _orderPartsVisible = value;
                OnPropertyChanged("OrderPartsVisible");
            }
        }

        private decimal _subtotal;

        public decimal Subtotal
        {
            get { return _subtotal; }

            set
            {
                _subtotal = value;
                OnPropertyChanged("Subtotal");
            }
        }


        private decimal _totalDelivery;

        public decimal TotalDelivery
        {
            get { return _totalDelivery; }
            set
            {
                _totalDelivery = value;
                OnPropertyChanged("TotalDelivery");
            }
        }

        private decimal _total;

        public decimal Total
        {
            get { return _total; }
            set
            {
                _total = value;
                OnPropertyChanged("Total");
            }
        }

        #endregion

        /// <summary>
        /// Load all data about order parts from the service order.
        /// </summary>
        public async Task LoadOrderPartsAsync()
        {
            var serviceOrderView = await DependencyResolver.Resolve<IOrdersService>()
                .GetServiceOrderPartViewsAsync(ServiceOrderId);

            // Each view is mapped by the SydabexMapper method group into a new collection that
            // replaces the previous one.
            OrderParts = serviceOrderView.Select(SydabexMapper.Map<OrderPartDataModel>).ToObservableCollection();
            CalculateOrderPartSummaryInfo();

            // An empty order hides the parts section.
            OrderPartsVisible = OrderParts.Any();
        }

        /// <summary>
        /// Delete the given order part from DB and view.
        /// </summary>
        public async Task DeleteOrderPartAsync(int serviceOrderPartId)
        {
            // The service delete is awaited first. If it throws, the local list and totals stay as
            // they were.
            await DependencyResolver.Resolve<IServiceOrderItemPartService>().DeleteServiceOrderItemPartAsync(serviceOrderPartId);

            var deleteItem = OrderParts.First(item => item.Id == serviceOrderPartId);
            OrderParts.Remove(deleteItem);

            // Reassigning a copy makes the OrderParts setter raise a property notification, in
            // addition to the collection change that Remove already raised.
            OrderParts = OrderParts.ToObservableCollection();
            OrderPartsVisible = OrderParts.Any();
            CalculateOrderPartSummaryInfo();
        }

        /// <summary>
        /// Calculate order summary information
        /// </summary>
        private void CalculateOrderPartSummaryInfo()
        {
            // Total includes delivery charges, and null values count as 0.
            Total = OrderParts.Sum(item => item.TotalPrice.GetValueOrDefault());
            TotalDelivery = OrderParts.Sum(item => item.DeliveryCharge.GetValueOrDefault());
            // Subtotal excludes delivery: parts with TotalPrice 100 and 50 and DeliveryCharge 10
            // and 0 give Total 150, TotalDelivery 10 and Subtotal 140. A null price or charge
            // counts as 0.
            Subtotal = Total - TotalDelivery;
        }

        /// <summary>
        /// Update the current service order part view with last changed data.
        /// </summary>
        public void UpdateModifiedOrderPartInfo(OrderPartEditDataModel model)
        {
            var modifiedOrderPart = OrderParts.First(item => item.Id == model.Id);
            // Copies the edited values onto the existing item instance, so the list keeps the same
            // object and no OrderParts notification fires. The totals are recomputed because price
            // or delivery may have changed.
            SydabexMapper.Map(model, modifiedOrderPart);

            CalculateOrderPartSummaryInfo();
        }
    }
}
