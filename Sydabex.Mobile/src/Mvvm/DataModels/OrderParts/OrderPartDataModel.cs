/*
 * Holds one charge line of a service order and exposes two values derived from it, TotalPrice and
 * DiscountPrice, which PriceUtil.PartCalculation recomputes on every read from quantity, unit
 * price, total discount, time spent and the hourly flag, plus the delivery charge for TotalPrice
 * only. The class implements INotifyPropertyChanged itself. Each input setter raises its own name
 * and the names of the derived values that read it, so bound totals refresh. Setters do not
 * compare values, so every assignment notifies. CreateDefault builds a fresh line stamped with the
 * current employee and today's date, and the two Update methods copy fields from service-charge
 * views.
 */
using Sydabex.Core.Lib.PriceUtils;
using Sydabex.Data.Views.ServiceCharges;
using System;
using System.Runtime.CompilerServices;

namespace Sydabex.Mobile.Mvvm.DataModels.OrderParts
{
    public class OrderPartDataModel : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public int Id { get; set; }

        public int ServiceOrderId { get; set; }

        public string UnitName { get; set; }

        private decimal _price;

        private string _description;

        private string _name;

        private decimal? _quantity;

        private decimal? _discount;

        /// <summary>
        /// The two contract discounts are plain auto-properties that raise no event, so assigning
        /// them does not refresh TotalDiscount, TotalPrice or DiscountPrice in a view until another
        /// setter fires.
        /// </summary>
        public decimal? ContractPartsDiscount { get; set; }

        public decimal? ContractRepairsDiscount { get; set; }

        /// <summary>
        /// The line discount is added to one contract discount chosen by IsTaxable, with null
        /// counted as 0. For example, Discount 5, ContractPartsDiscount 10 and
        /// ContractRepairsDiscount 3 give 15 when taxable and 8 when not. The result is never null.
        /// </summary>
        public decimal? TotalDiscount => Discount.GetValueOrDefault() + (IsTaxable ? ContractPartsDiscount.GetValueOrDefault() : ContractRepairsDiscount.GetValueOrDefault());

        private decimal? _deliveryCharge;

        private decimal? _timeSpentInMinutes;

        private bool _isHourlyPricing;

        private bool _isTaxable;

        public bool IsTaxable
        {
            get => _isTaxable;
            set
            {
                // Switching IsTaxable changes which contract discount enters TotalDiscount, so
                // both derived prices are re-announced.
                _isTaxable = value;
                OnPropertyChanged(nameof(TotalPrice));
                OnPropertyChanged(nameof(DiscountPrice));
                OnPropertyChanged(nameof(IsTaxable));
            }
        }

        /// <summary>
        /// FreeQuantity feeds neither derived price, and UpdateServiceChargePriceData does not set
        /// it; the view's free units reach the line only through Discount.
        /// </summary>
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

        public decimal Price
        {
            get => _price;
            set
            {
                _price = value;
                OnPropertyChanged(nameof(Price));
                OnPropertyChanged(nameof(TotalPrice));
                OnPropertyChanged(nameof(DiscountPrice));
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        private int? _createdById;

        private string _createdBy;

        private int? _updatedById;

        private string _updatedBy;

        private DateTime? _chargeDate;

        private int? _currencyId;

        public int? CurrencyId
        {
            get => _currencyId;
            set
            {
                _currencyId = value;
                OnPropertyChanged(nameof(CurrencyId));
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public decimal? Quantity
        {
            get => _quantity;
            set
            {
                _quantity = value;
                OnPropertyChanged(nameof(Quantity));
                OnPropertyChanged(nameof(TotalPrice));
                OnPropertyChanged(nameof(DiscountPrice));
            }
        }

        public decimal? Discount
        {
            get => _discount;
            set
            {
                // Only Discount also raises TotalDiscount, because it is a direct term of that
                // sum.
                _discount = value;
                OnPropertyChanged(nameof(Discount));
                OnPropertyChanged(nameof(TotalPrice));
                OnPropertyChanged(nameof(DiscountPrice));
                OnPropertyChanged(nameof(TotalDiscount));
            }
        }

        public decimal? DeliveryCharge
        {
            get => _deliveryCharge;
            set
            {
                // Only TotalPrice is raised, because the delivery charge is passed to
                // CalculatePrice but not to CalculateDiscountPrice.
                _deliveryCharge = value;
                OnPropertyChanged(nameof(DeliveryCharge));
                OnPropertyChanged(nameof(TotalPrice));
            }
        }

        public decimal? TimeSpentInMinutes
        {
            get => _timeSpentInMinutes;
            set
            {
                _timeSpentInMinutes = value;
                OnPropertyChanged(nameof(TimeSpentInMinutes));
                OnPropertyChanged(nameof(TotalPrice));
                OnPropertyChanged(nameof(DiscountPrice));
            }
        }

        public bool IsHourlyPricing
        {
            get => _isHourlyPricing;
            set
            {
                _isHourlyPricing = value;
                OnPropertyChanged(nameof(IsHourlyPricing));
                OnPropertyChanged(nameof(TotalPrice));
                OnPropertyChanged(nameof(DiscountPrice));
            }
        }

        public int? CreatedById
        {
            get => _createdById;
            set
            {
                _createdById = value;
                OnPropertyChanged(nameof(CreatedById));
            }
        }

        public string CreatedBy
        {
            get => _createdBy;
            set
            {
                _createdBy = value;
                OnPropertyChanged(nameof(CreatedBy));
            }
        }

        public int? UpdatedById
        {
            get => _updatedById;
            set
            {
                _updatedById = value;
                OnPropertyChanged(nameof(UpdatedById));
            }
        }

        public string UpdatedBy
        {
            get => _updatedBy;
            set
            {
                _updatedBy = value;
                OnPropertyChanged(nameof(UpdatedBy));
            }
        }

        public DateTime? ChargeDate
        {
            get => _chargeDate;
            set
            {
                _chargeDate = value;
                OnPropertyChanged(nameof(ChargeDate));
            }
        }

        /// <summary>
        /// Both derived values are computed on each read and never cached, so they always reflect
        /// the current fields.
        /// </summary>
        public decimal? TotalPrice => PriceUtil.PartCalculation.CalculatePrice(Quantity, TotalDiscount, Price, DeliveryCharge, TimeSpentInMinutes, IsHourlyPricing);

        public decimal? DiscountPrice => PriceUtil.PartCalculation.CalculateDiscountPrice(Quantity, TotalDiscount, Price, TimeSpentInMinutes, IsHourlyPricing);

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no subscriber the null-conditional call does nothing. Every caller here passes
            // nameof explicitly, so CallerMemberName only applies when no name is given.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public static OrderPartDataModel CreateDefault(int serviceOrderId)
        {
            const int quantity = 1;
            // The initializer runs the property setters, but no handler can be attached yet, so
            // these assignments raise nothing observable. With Quantity 1, Price 0 and Discount 0,
            // both totals start from a zero unit price.
            var part = new OrderPartDataModel
            {
                ServiceOrderId = serviceOrderId,
                Discount = 0,
                Quantity = quantity,
                Price = 0.00M,
                IsTaxable = true,
                CreatedById = App.CurrentEmployeeId,
                UpdatedById = App.CurrentEmployeeId,
                CreatedBy = App.EmployeeAliasFullName,
                UpdatedBy = App.EmployeeAliasFullName,
                ChargeDate = DateTime.Today
            };

            return part;
        }

        /// <summary>
        /// Copies only descriptive fields and the estimated units into Quantity; Price,
        /// DeliveryCharge, Discount and the audit fields stay as they were.
        /// </summary>
        public void UpdateServiceChargeData(ServiceChargeEditView view)
        {
            Name = view.Name;
            Description = view.Description;
            Quantity = view.EstimatedUnits;
            UnitName = view.UnitName;
        }

        /// <summary>
        /// Each assignment raises its own events, so bound totals are recalculated several times
        /// while this runs, and only the last state matters.
        /// </summary>
        public void UpdateServiceChargePriceData(ServiceChargePriceView view)
        {
            Quantity = view.EstimatedUnits;
            Price = view.PerUnitCharge;
            Name = view.Name;
            Description = view.Description;
            UnitName = view.UnitName;
            DeliveryCharge = view.FixedCharge;
            UpdatedById = App.CurrentEmployeeId;
            UpdatedBy = App.EmployeeAliasFullName;

            // The discount is computed from the view's own units, free units and unit charge, not
            // from the properties just set, so placing this line earlier would give the same
            // value.
            Discount = PriceUtil.PartCalculation.CalculateDiscount(view.EstimatedUnits, view.FreeUnits, view.PerUnitCharge);
        }
    }
}
