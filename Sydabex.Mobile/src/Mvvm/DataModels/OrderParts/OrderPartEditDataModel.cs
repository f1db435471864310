/*
 * Backs the editing of one part charge on a service order. Each input raises change notifications,
 * and every input that feeds the price recomputes TotalPrice through
 * PriceUtil.PartCalculation.CalculatePrice. TotalDiscount adds the entered discount to either the
 * contract parts discount or the contract repairs discount, chosen by IsTaxable. The constructor
 * that takes a service order id sets defaults for a new part, while the parameterless one leaves
 * every value at its type default.
 */
using System;

using Sydabex.Core.Lib.PriceUtils;
using Sydabex.Mobile.Mvvm.Models;

namespace Sydabex.Mobile.Mvvm.DataModels.OrderParts
{
    public class OrderPartEditDataModel : BaseModel
    {
        /// <summary>
        /// Every value keeps its type default here, and TotalPrice stays null until a price input
        /// is set or RecalculateTotalPrice is called.
        /// </summary>
        public OrderPartEditDataModel()
        {
        }

        /// <summary>
        /// Each assignment goes through a setter, and several of those setters recalculate, so
        /// TotalPrice is computed repeatedly and ends up based on these defaults with Price still
        /// 0.
        /// </summary>
        public OrderPartEditDataModel(int serviceOrderId)
        {
            decimal defaultValue = 0m;
            ServiceOrderId = serviceOrderId;
            IsTaxable = true;
            ChargeDate = DateTime.Today;
            Quantity = 1;
            Discount = defaultValue;
            DeliveryCharge = defaultValue;
            TimeSpentInMinutes = defaultValue;
        }

        private int _currencyId;
        /// <summary>
        /// Not passed to the price calculation; changing it only raises a notification.
        /// </summary>
        public int CurrencyId
        {
            get => _currencyId;
            set
            {
                _currencyId = value;
                OnPropertyChanged(nameof(CurrencyId));
            }
        }

        public int Id { get; set; }
        public int ServiceOrderId { get; set; }
        public string UnitName { get; set; }
        /// <summary>
        /// Null parts count as 0, so the result is never null. For example, Discount 10, parts 5
        /// and repairs 3 give 15 when taxable and 13 when not.
        /// </summary>
        public decimal? TotalDiscount => Discount.GetValueOrDefault() + (IsTaxable ? ContractPartsDiscount.GetValueOrDefault() : ContractRepairsDiscount.GetValueOrDefault());

        #region Properties

        private decimal _price;
        public decimal Price
        {
            get => _price;
            set
            {
                _price = value;
                OnPropertyChanged(nameof(Price));
                RecalculateTotalPrice();
            }
        }

        private int? _freeQuantity;
        public int? FreeQuantity
        {
            get => _freeQuantity;
            set
            {
                _freeQuantity = value;
                OnPropertyChanged(nameof(FreeQuantity));
            }
        }

        private bool _isTaxable;
        public bool IsTaxable
        {
            get => _isTaxable;
            set
            {
                _isTaxable = value;
                OnPropertyChanged(nameof(IsTaxable));
                // Toggling taxable switches which contract discount counts, so TotalDiscount and
                // the total are both refreshed.
                OnPropertyChanged(nameof(TotalDiscount));
                RecalculateTotalPrice();
            }
        }

        private decimal? _contractPartsDiscount;
        /// <summary>
        /// Changing this raises no TotalDiscount notification and no recalculation; call
        /// RecalculateTotalPrice afterwards to update the total.
        /// </summary>
        public decimal? ContractPartsDiscount
        {
            get => _contractPartsDiscount;
            set
            {
                _contractPartsDiscount = value;
                OnPropertyChanged(nameof(ContractPartsDiscount));
            }
        }

        private decimal? _contractRepairsDiscount;
        /// <summary>
        /// Like ContractPartsDiscount, a change here leaves TotalDiscount and TotalPrice stale
        /// until RecalculateTotalPrice runs.
        /// </summary>
        public decimal? ContractRepairsDiscount
        {
            get => _contractRepairsDiscount;
            set
            {
                _contractRepairsDiscount = value;
                OnPropertyChanged(nameof(ContractRepairsDiscount));
            }
        }
        
        private string _description;
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        private string _name;
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// These bounds are exposed for the quantity input; the Quantity setter does not enforce
        /// them.
        /// </summary>
        public int QuantityMinValue => 1;
        public int QuantityMaxValue => 10000;

        private decimal? _quantity;
        public decimal? Quantity
        {
            get => _quantity;
            set
            {
                _quantity = value;
                OnPropertyChanged(nameof(Quantity));
                RecalculateTotalPrice();
            }
        }

        private decimal? _discount;
        public decimal? Discount
        {
            get => _discount;
            set
            {
                _discount = value;
                OnPropertyChanged(nameof(Discount));
                // The total is recalculated before TotalDiscount is announced; both read the new
                // discount through the TotalDiscount getter.
                RecalculateTotalPrice();
                OnPropertyChanged(nameof(TotalDiscount));
            }
        }

        private decimal? _deliveryCharge;
        public decimal? DeliveryCharge
        {
            get => _deliveryCharge;
            set
            {
                _deliveryCharge = value;
                OnPropertyChanged(nameof(DeliveryCharge));
                RecalculateTotalPrice();
            }
        }

        private decimal? _timeSpentInMinutes;
        public decimal? TimeSpentInMinutes
        {
            get => _timeSpentInMinutes;
            set
            {
                _timeSpentInMinutes = value;
                OnPropertyChanged(nameof(TimeSpentInMinutes));
                RecalculateTotalPrice();
            }
        }

        private bool _isHourlyPricing;
        public bool IsHourlyPricing
        {
            get => _isHourlyPricing;
            set
            {
                _isHourlyPricing = value;
                OnPropertyChanged(nameof(IsHourlyPricing));
                RecalculateTotalPrice();
            }
        }

        private DateTime? _chargeDate;
        public DateTime? ChargeDate
        {
            get => _chargeDate;
            set
            {
                _chargeDate = value;
                OnPropertyChanged(nameof(ChargeDate));
            }
        }

        private string _chargeDateString;
        /// <summary>
        /// Kept separately from ChargeDate; neither setter updates the other.
        /// </summary>
        public string ChargeDateString
        {
            get => _chargeDateString;
            set
            {
                _chargeDateString = value;
                OnPropertyChanged(nameof( ChargeDateString));
            }
        }

        private int? _updatedById;
        public int? UpdatedById
        {
            get => _updatedById;
            set
            {
                _updatedById = value;
                OnPropertyChanged(nameof(UpdatedById));
            }
        }

        private string _updatedBy;
        public string UpdatedBy
        {
            get => _updatedBy;
            set
            {
                _updatedBy = value;
                OnPropertyChanged(nameof(UpdatedBy));
            }
        }

        private int? _createdById;
        public int? CreatedById
        {
            get => _createdById;
            set
            {
                _createdById = value;
                OnPropertyChanged(nameof(CreatedById));
            }
        }

        private string _createdBy;
        public string CreatedBy
        {
            get => _createdBy;
            set
            {
                _createdBy = value;
                OnPropertyChanged(nameof(CreatedBy));
            }
        }

        private decimal? _totalPrice;
        public decimal? TotalPrice
        {
            get => _totalPrice;
            set
            {
                _totalPrice = value;
                OnPropertyChanged(nameof(TotalPrice));
            }
        }

        #endregion

        public void RecalculateTotalPrice()
        {
            // TotalDiscount is passed rather than Discount, so the contract discount chosen by
            // IsTaxable is included in the total. The result goes through the TotalPrice setter,
            // which notifies bindings.
            TotalPrice = PriceUtil.PartCalculation.CalculatePrice(Quantity, TotalDiscount, Price, DeliveryCharge, TimeSpentInMinutes, IsHourlyPricing);
        }
    }
}
