/*
 * Edits one service order item part in a popup. Every bindable property reads and writes the
 * ServiceOrderItemPartPopupView that arrives in navigation data; the properties that affect price
 * also recompute ServiceTotal through OrderItemPartPopupModel. InitializeAsync must run first. It
 * adopts that view object, fills defaults for a new part, and sets up a nested
 * OrderItemInfoViewModel. Saving parses the charge date text, validates it, stamps the employee,
 * and then adds or updates the part. After that it broadcasts OrderItemPartSaved and navigates
 * back. A picked charge date comes back as a MessagingCenter message that the Subscribe handler
 * receives.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Data.Views.Orders.ItemParts;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.OrderItems;
using Sydabex.Mobile.Mvvm.Models.OrderItems.OrderItemParts;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.Orders.Interfaces;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.OrderItems.OrderItemParts {

    public class OrderItemPartPopupViewModel : BaseMeasurementsViewModel {
        #region Instance Variables
        /// <summary>
        /// Command backing fields are filled lazily by their properties on first access, so each
        /// binding gets the same command instance afterwards.
        /// </summary>
        private SydabexCommand _switchIsHourlyPricingCommand;
        private SydabexCommand _switchIsTaxableCommand;
        private SydabexCommand _saveOrderItemPartCommand;
        private SydabexCommand _closePopupCommand;
        private SydabexCommand _selectChargeDateCommand;
        /// <summary>
        /// Holds the resource text of the first check that failed in IsValid, and the save command
        /// shows it in an alert. A passing validation leaves the previous text in place.
        /// </summary>
        private string _validationMessage;
        /// <summary>
        /// The charge date as short-date text ("d", current culture). The save command parses this
        /// string back into ChargeDate, so the text decides the date that is saved, not the
        /// DateTime property.
        /// </summary>
        private string _chargeDateString;
        /// <summary>
        /// Computes totals and performs the add and update calls; created once in the constructor.
        /// </summary>
        private readonly OrderItemPartPopupModel _model;
        private decimal _serviceTotal;
        /// <summary>
        /// The object every bound property delegates to. InitializeAsync replaces it with the
        /// navigated instance, so edits are written straight into that object.
        /// </summary>
        private ServiceOrderItemPartPopupView PopupView { get; set; }
        public int? _currencyId = null;
        #endregion

        #region Properties
        /// <summary>
        /// These bounds drive IsValid and match the Range attributes on the properties. For
        /// example, a quantity of 0 is rejected because QuantityMinValue is 1.
        /// </summary>
        public decimal PriceMaxValue => 1000000000;
        public decimal PriceMinValue => -1000000000;
        public decimal QuantityMaxValue => 10000;
        public decimal QuantityMinValue => 1;
        public decimal DeliveryChargeMaxValue => 1000000;
        public decimal DiscountMaxValue => 100;
        public decimal TimeSpentInMinutesMaxValue => 60000;
        #endregion

        /// <summary>
        /// The placeholder view is built with null and zero arguments. It keeps the delegating
        /// getters from dereferencing a null PopupView if bindings read them before InitializeAsync
        /// runs.
        /// </summary>
        public OrderItemPartPopupViewModel () {
            this._model = new OrderItemPartPopupModel ();
            this.PopupView = new ServiceOrderItemPartPopupView (null, 0, 0);
        }

        #region Events
        /// <summary>
        /// Expects navigation data of type OrderItemPartPopupViewNavigationModel. The base
        /// initialization is awaited last, after all local state is in place.
        /// </summary>
        public override async Task InitializeAsync (INavigationData navigationData) {
            var currentNavigationData = navigationData.GetDataOfType<OrderItemPartPopupViewNavigationModel> ();
            this.CurrentMeasurementViewPage = MeasurementViewPage.PartsAndLabors;

            this.PopupView = currentNavigationData.ItemPartPopupView;
            // This item id feeds the nested OrderItemInfoViewModel below.
            this.ServiceOrderItemId = this.PopupView.ServiceOrderItemId;

            // PopupView already is this object, so the values don't change. Going through the
            // setters still raises PropertyChanged for each field, and the price setters recompute
            // ServiceTotal.
            this.UpdateItemPartPopup (currentNavigationData.ItemPartPopupView);
            this.RecalculateTotalPriceCommand ();
            this.CurrencyId = this.PopupView.CurrencyId;
            // A null part id marks a new part. Only when that holds and no charge date came in are
            // the defaults applied: the current date and time, taxable on, and contract discounts
            // loaded from the service order.
            if ((this.PopupView.ServiceOrderItemPartId == null) && (this.ChargeDate == null))
            {
                this.ChargeDate = DateTime.Now;
                this.PopupView.IsTaxable = true;
                await LoadServiceContractsAsync();
            }
            // A default DateTime (year 1) counts as "no date" and is turned into null with empty
            // text. A null ChargeDate goes to the else branch and also produces empty text.
            if (this.ChargeDate == default(DateTime)) {
                this.ChargeDate = null;
                this.ChargeDateString = string.Empty;
            } else {
                this.ChargeDateString = (this.ChargeDate == null) ? string.Empty : this.ChargeDate?.ToString ("d");
            }
            // A fresh info view model is created on each initialization, with this item's id and
            // the asset priority settings passed through from the navigation data.
            var orderItemInfoViewNavigationModel = new OrderItemInfoViewNavigationModel () {
                ServiceOrderItemId = this.ServiceOrderItemId,
                DisplayAssetPriorityModel = currentNavigationData.DisplayAssetPriorityModel
            };
            this.OrderItemInfoViewModel = new OrderItemInfoViewModel();
            await this.OrderItemInfoViewModel.InitializeAsync (orderItemInfoViewNavigationModel);

            await base.InitializeAsync (navigationData);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Written only by RecalculateTotalPriceCommand. The setter always raises PropertyChanged,
        /// even when the value is unchanged.
        /// </summary>
        public decimal ServiceTotal {
            get => this._serviceTotal;
            set { this._serviceTotal = value; this.OnPropertyChanged (nameof (ServiceTotal)); }
        }

        public int? CurrencyId {
            get => this._currencyId;
            set { this._currencyId = value; this.OnPropertyChanged(nameof(CurrencyId)); }
        }

        [Required]
        public string Name {
            get => this.PopupView.Name;
            set { this.PopupView.Name = value; this.OnPropertyChanged (nameof(Name)); }
        }

        public string Description {
            get => this.PopupView.Description;
            set { this.PopupView.Description = value; this.OnPropertyChanged (nameof (Description)); }
        }

        /// <summary>
        /// The price-affecting setters write to PopupView before recalculating, because
        /// RecalculateTotalPrice reads PopupView. Reversing that order would compute the total from
        /// the old value.
        /// </summary>
        [Range (-1000000000, 1000000000)]
        public decimal Price {
            get => this.PopupView.Price;
            set {
                this.PopupView.Price = value;
                this.RecalculateTotalPriceCommand();
                this.OnPropertyChanged (nameof (Price));
            }
        }

        [Range (1, 10000)]
        public decimal? Quantity {
            get => this.PopupView.Quantity;
            set {
                this.PopupView.Quantity = value;
                this.RecalculateTotalPriceCommand();
                this.OnPropertyChanged (nameof (Quantity));
            }

        }

        /// <summary>
        /// The contract discounts only store the value and notify; they don't trigger a total
        /// recalculation here.
        /// </summary>
        public decimal? ContractPartsDiscount {
            get => this.PopupView.ContractPartsDiscount;
            set { this.PopupView.ContractPartsDiscount = value; this.OnPropertyChanged(nameof(ContractPartsDiscount)); }

        }

        public decimal? ContractRepairsDiscount {
            get => this.PopupView.ContractRepairsDiscount;
            set { this.PopupView.ContractRepairsDiscount = value; this.OnPropertyChanged(nameof(ContractRepairsDiscount)); }

        }

        [Range (0, 100)]
        public decimal? Discount {
            get => this.PopupView.Discount;
            set {
                this.PopupView.Discount = value;
                this.RecalculateTotalPriceCommand();
                this.OnPropertyChanged (nameof (Discount));
            }
        }

        /// <summary>
        /// Kept separate from ChargeDate. The two are synced only where code sets both:
        /// InitializeAsync and the date-selected message handler.
        /// </summary>
        public string ChargeDateString {
            get => this._chargeDateString;
            set { this._chargeDateString = value; this.OnPropertyChanged (nameof (ChargeDateString)); }
        }

        [Range (0, 1000000)]
        public decimal? DeliveryCharge {
            get => this.PopupView.DeliveryCharge;
            set {
                this.PopupView.DeliveryCharge = value;
                this.RecalculateTotalPriceCommand();
                this.OnPropertyChanged (nameof (DeliveryCharge));
            }
        }

        [Range (0, 60000)]
        public decimal? TimeSpentInMinutes {
            get => this.PopupView.TimeSpentInMinutes;
            set {
                this.PopupView.TimeSpentInMinutes = value;
                this.RecalculateTotalPriceCommand ();
                this.OnPropertyChanged (nameof (TimeSpentInMinutes));
            }
        }

        public bool SwitchIsHourly {
            get => this.PopupView.IsHourlyPricing;
            set {
                this.PopupView.IsHourlyPricing = value;
                this.RecalculateTotalPriceCommand();
                this.OnPropertyChanged (nameof (SwitchIsHourly));
            }
        }

        public bool SwitchIsTaxable {
            get => this.PopupView.IsTaxable;
            set {
                this.PopupView.IsTaxable = value;
                this.RecalculateTotalPriceCommand();
                this.OnPropertyChanged(nameof(SwitchIsTaxable));
            }
        }

        /// <summary>
        /// Setting ChargeDate does not update ChargeDateString. The save command overwrites
        /// ChargeDate from the text anyway.
        /// </summary>
        public DateTime? ChargeDate {
            get => this.PopupView.ChargeDate;
            set { this.PopupView.ChargeDate = value; this.OnPropertyChanged (nameof (ChargeDate)); }
        }

        public string UpdatedBy {
            get => this.PopupView.UpdatedBy;
            set { this.PopupView.UpdatedBy = value; this.OnPropertyChanged (nameof (UpdatedBy)); }
        }
        #endregion


        #region Methods
        /// <summary>
        /// Navigates back without saving. Edits already made through the setters stay on the
        /// PopupView object.
        /// </summary>
        public SydabexCommand ClosePopupCommand => this._closePopupCommand ?? (
                                                  this._closePopupCommand = new SydabexCommand (async () => {
                                                      await this.NavigationService.GoToPreviousPageAsync ();
                                                  }));

        public SydabexCommand SaveOrderItemPartCommand => this._saveOrderItemPartCommand ?? (
                                                         this._saveOrderItemPartCommand = new SydabexCommand (async () => {
                                                             await this.ExecuteAsync (async () => {
                                                                 // Empty text gives a null date, which IsValid then
                                                                 // rejects. DateTime.Parse uses the current culture,
                                                                 // matching the "d" format that produced the text.
                                                                 // Text it cannot parse makes it throw.
                                                                 this.ChargeDate = string.IsNullOrEmpty (this.ChargeDateString) ? (DateTime?) null : DateTime.Parse (this.ChargeDateString);

                                                                 // Validation passes PopupView and stops at the first
                                                                 // failure, alerting its message with an empty title
                                                                 // and button text.
                                                                 if (!this.IsValid(this.PopupView)) {
                                                                     await this.NavigationService.AlertAsync (this._validationMessage, string.Empty, string.Empty);
                                                                     return;
                                                                 }

                                                                 // Every save stamps the current employee as the
                                                                 // updater. A new part also gets the same employee as
                                                                 // its creator.
                                                                 var employeeId = Sydabex.Mobile.App.CurrentEmployeeId;
                                                                 var updatedBy = Sydabex.Mobile.App.EmployeeAliasFullName;
                                                                 this.PopupView.UpdatedBy = updatedBy;
                                                                 this.PopupView.UpdatedById = employeeId;
                                                                 
                                                                 // A null part id means the part has not been stored
                                                                 // yet, so it is added; otherwise the existing part
                                                                 // is updated.
                                                                 if (this.PopupView.ServiceOrderItemPartId == null) {
                                                                     this.PopupView.CreatedById = employeeId;
                                                                     this.PopupView.CreatedBy = updatedBy;
                                                                     await this.AddOrderItemPartCommandAsync ();
                                                                 } else {
                                                                     await this.UpdateOrderItemPartCommandAsync ();
                                                                 }
                                                                 // Listeners are told the part was saved before the
                                                                 // popup navigates back.
                                                                 MessagingCenter.Send<BaseViewModel> (this, MessagingEnum.OrderItemPartSaved.ToString ("G"));
                                                                 await this.NavigationService.GoToPreviousPageAsync ();
                                                             });
                                                         }));

        /// <summary>
        /// The SwitchIsHourly setter already recalculates, so the explicit call recomputes the same
        /// total again.
        /// </summary>
        public SydabexCommand SwitchIsHourlyPricingCommand => this._switchIsHourlyPricingCommand ?? (
                                                             this._switchIsHourlyPricingCommand = new SydabexCommand (() => {
                                                                 this.Execute (() => {
                                                                     this.SwitchIsHourly = !this.SwitchIsHourly;
                                                                     this.RecalculateTotalPriceCommand();
                                                                 });
                                                             }));

        public SydabexCommand SwitchIsTaxableCommand => this._switchIsTaxableCommand ?? (
                                                             this._switchIsTaxableCommand = new SydabexCommand (() => {
                                                                 this.Execute (() => {
                                                                     this.SwitchIsTaxable = !this.SwitchIsTaxable;
                                                                     this.RecalculateTotalPriceCommand ();
                                                                 });
                                                             }));

        /// <summary>
        /// Opens the date popup with the current charge date and the event name to reply on. The
        /// chosen date comes back through the Subscribe handler. The command can't execute while
        /// IsBusy is true.
        /// </summary>
        public SydabexCommand SelectChargeDateCommand => this._selectChargeDateCommand ?? (
                                                        this._selectChargeDateCommand = new SydabexCommand (
                                                            async () => {
                                                                var navigationModel = new SelectDatePopupViewNavigationModel () {
                                                                    Date = this.PopupView.ChargeDate,
                                                                    EventName = MessagingEnum.OrderItemPartChargeDateSelected.ToString ("G")
                                                                };
                                                                await this.NavigationService.PushPopupAsync<SelectDatePopupViewModel> (navigationModel);
                                                            }, () => !this.IsBusy));

        private async Task AddOrderItemPartCommandAsync () {
            await this._model.AddOrderItemPartAsync (this.PopupView);
        }

        private async Task UpdateOrderItemPartCommandAsync () {
            await this._model.UpdateOrderItemPartAsync (this.PopupView);
        }

        /// <summary>
        /// Despite its name, this is a plain method, not a command. It replaces ServiceTotal with
        /// the model's calculation over the current PopupView values.
        /// </summary>
        private void RecalculateTotalPriceCommand () {
            this.ServiceTotal = this._model.RecalculateTotalPrice (this.PopupView);
        }

        /// <summary>
        /// Each assignment goes through this class's setters, so every field raises
        /// PropertyChanged. Price, quantity, discount, delivery charge, time, hourly and taxable
        /// each also trigger a total recalculation.
        /// </summary>
        private void UpdateItemPartPopup (ServiceOrderItemPartPopupView itemPartPopupView) {
            this.Name = itemPartPopupView.Name;
            this.Description = itemPartPopupView.Description;
            this.Price = itemPartPopupView.Price;
            this.Quantity = itemPartPopupView.Quantity;
            this.Discount = itemPartPopupView.Discount;
            this.DeliveryCharge = itemPartPopupView.DeliveryCharge;
            this.TimeSpentInMinutes = itemPartPopupView.TimeSpentInMinutes;
            this.TimeSpentInMinutes = itemPartPopupView.TimeSpentInMinutes;
            this.SwitchIsHourly = itemPartPopupView.IsHourlyPricing;
            this.SwitchIsTaxable = itemPartPopupView.IsTaxable;
            this.ChargeDate = itemPartPopupView.ChargeDate;
            this.UpdatedBy = itemPartPopupView.UpdatedBy;
            this.ContractPartsDiscount = itemPartPopupView.ContractPartsDiscount;
            this.ContractRepairsDiscount = itemPartPopupView.ContractRepairsDiscount;
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// The date popup replies under the OrderItemPartChargeDateSelected key. The handler
        /// updates both the date and its short-date text so that saving picks up the new value.
        /// </summary>
        public override void Subscribe () {
            MessagingCenter.Subscribe<BaseViewModel, DateTime> (
                this,
                MessagingEnum.OrderItemPartChargeDateSelected.ToString ("G"),
                (sender, argument) => {
                    this.ChargeDate = argument;
                    this.ChargeDateString = (this.ChargeDate == null) ? string.Empty : this.ChargeDate?.ToString ("d");
                });
        }

        /// <summary>
        /// Unsubscribes with the same sender type, argument type and key as Subscribe, so the date
        /// handler is removed.
        /// </summary>
        public override void UnSubscribe () {
            MessagingCenter.Unsubscribe<BaseViewModel, DateTime> (this, MessagingEnum.OrderItemPartChargeDateSelected.ToString ("G"));
        }
        #endregion

        #region Validation
        /// <summary>
        /// The checks run in a fixed order, and the first failure sets _validationMessage and
        /// returns false. Range checks on nullable values use lifted comparisons, which are false
        /// when the value is null. So a null Quantity, Discount, DeliveryCharge or
        /// TimeSpentInMinutes passes, while a Quantity of 0 fails.
        /// </summary>
        public bool IsValid(ServiceOrderItemPartPopupView orderItemPart) {
            if (orderItemPart.Price > this.PriceMaxValue || orderItemPart.Price < this.PriceMinValue) {
                this._validationMessage = Resources.OrderPartPopup_InvalidPrice;
                return false;
            }
            if (orderItemPart.Quantity > this.QuantityMaxValue || orderItemPart.Quantity < this.QuantityMinValue) {
                this._validationMessage = Resources.OrderPartPopup_InvalidQuantity;
                return false;
            }
            if (orderItemPart.TimeSpentInMinutes > this.TimeSpentInMinutesMaxValue || orderItemPart.TimeSpentInMinutes < 0) {
                this._validationMessage = Resources.OrderPartPopup_InvalidTimeSpent;
                return false;
            }
            if (orderItemPart.Discount > this.DiscountMaxValue || orderItemPart.Discount < 0) {
                this._validationMessage = Resources.OrderPartPopup_InvalidDiscount;
                return false;
            }
            if (orderItemPart.DeliveryCharge > this.DeliveryChargeMaxValue || orderItemPart.DeliveryCharge < 0) {
                this._validationMessage = Resources.OrderPartPopup_InvalidDeliveryCharge;
                return false;
            }
            // A charge date is mandatory for both new and existing parts.
            if (orderItemPart.ChargeDate == null) {
                this._validationMessage = Resources.OrderPartPopup_InvalidChargeDate;
                return false;
            }
            // Only new parts are held to a date no earlier than today; existing parts may keep an
            // older date. The comparison is against today's midnight. A date parsed from today's
            // "d" text equals DateTime.Today and passes.
            if (this.PopupView.ServiceOrderItemPartId == null) {
                if (orderItemPart.ChargeDate < DateTime.Today) {
                    this._validationMessage = Resources.OrderPartPopup_InvalidChargeDate;
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Resolves IOrdersService and fetches the contract view for this part's service order. It
        /// writes both contract discounts into PopupView directly, so it raises their change
        /// notifications by hand.
        /// </summary>
        private async Task LoadServiceContractsAsync()
        {
            var servicesService = DependencyResolver.Resolve<IOrdersService>();
            var parameters = await servicesService.GetServiceOrderContractViewAsync(this.PopupView.ServiceOrderId);
            this.PopupView.ContractPartsDiscount = parameters.ContractPartsDiscount;
            this.PopupView.ContractRepairsDiscount = parameters.ContractRepairsDiscount;
            this.OnPropertyChanged(nameof(ContractPartsDiscount));
            this.OnPropertyChanged(nameof(ContractRepairsDiscount));
        }
        #endregion
    }
}
