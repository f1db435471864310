/*
 * Carries the order and item identifiers and display text that a navigation popup needs, as
 * properties that raise notifications through OnPropertyChanged.
 */
using Sydabex.Mobile.DataModels;

namespace Sydabex.Mobile.Mvvm.Models.OrderItems
{
    public class OrderItemNavigationPopupDataModel : BaseDataModel
    {
        private string _customOrderNumber;
        private int _serviceOrderId;
        private int _serviceOrderItemId;
        private string _itemIdentification;

        public string CustomOrderNumber
        {
            get => _customOrderNumber;
            set
            {
                // These setters have no equality check, unlike OrderItemModel's. Assigning the
                // same value again still raises a notification, so bound views re-read it.
                _customOrderNumber = value;
                OnPropertyChanged();
            }
        }

        public int ServiceOrderId
        {
            get => _serviceOrderId;
            set
            {
                _serviceOrderId = value;
                OnPropertyChanged();
            }
        }

        public int ServiceOrderItemId
        {
            get => _serviceOrderItemId;
            set
            {
                _serviceOrderItemId = value;
                OnPropertyChanged();
            }
        }

        public string ItemIdentification
        {
            get => _itemIdentification;
            set
            {
                _itemIdentification = value;
                OnPropertyChanged();
            }
        }
    }
}
