/*
 * Drives a popup that creates or edits one order part, or turns a charge into a part.
 * InitializeAsync reads the navigation model and either maps the supplied part or starts a new one
 * for the service order. For a part without an Id, it loads the contract discounts and
 * recalculates the total. SaveCommand copies the date text into ChargeDate and runs IsValid, which
 * leaves the failure text in a shared field. It then either adds the converted charge or inserts
 * or updates the part. The date picker popup reports its choice through a message that Subscribe
 * listens for and UnSubscribe stops.
 */
using System;
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Data.Views.OrderItems;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.OrderParts;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Models.Orders;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.Orders.Interfaces;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Orders
{
    public class OrderPartPopupViewModel : BaseViewModel
    {
        SydabexCommand _checkHourlyPricingCommand;
        SydabexCommand _checkIsTaxableCommand;
        SydabexCommand _closePopupCommand;
        SydabexCommand _selectChargeDateCommand;
        SydabexCommand _saveCommand;

        /// <summary>
        /// Written by IsValid only when a check fails and read by SaveCommand straight after, so
        /// its text is meaningful only after IsValid has returned false.
        /// </summary>
        string _validationMessage;
        OrderPartPopupModel _model;
        OrderPartEditDataModel _orderPart;
        /// <summary>
        /// Set during initialization from whether the part already has an Id; it relaxes the charge
        /// date rule in IsValid so existing parts may keep past dates.
        /// </summary>
        bool _isEditingMode;

        public OrderPartPopupViewModel()
        {
            Model = new OrderPartPopupModel();
            OrderPart = new OrderPartEditDataModel();
        }

        #region Public Properties

        public OrderPartPopupModel Model
        {
            get => _model;
            set
            {
                _model = value;
                OnPropertyChanged(nameof(Model));
            }
        }

        public OrderPartEditDataModel OrderPart
        {
            get => _orderPart;
            set
            {
                _orderPart = value;
                OnPropertyChanged(nameof(OrderPart));
            }
        }

        public bool IsEditingMode
        {
            get => _isEditingMode;
            set
            {
                _isEditingMode = value;
                OnPropertyChanged(nameof(IsEditingMode));
            }
        }

        /// <summary>
        /// Picks the save path. When true, SaveCommand always adds the part through
        /// SaveChargeAsPartAsync and skips the created and updated audit fields set in
        /// UpsertPartAsync.
        /// </summary>
        public bool ChargeConversionMode { get; set; }

        /// <summary>
        /// Bounds used by IsValid are inclusive, so a price of exactly 1000000000 passes and
        /// 1000000000.01 fails.
        /// </summary>
        public decimal PriceMaxValue => 1000000000;

        public decimal PriceMinValue => -1000000000;

        public decimal QuantityMaxValue => 10000;

        /// <summary>
        /// A quantity of zero fails validation because the range starts at 1.
        /// </summary>
        public decimal QuantityMinValue => 1;

        public decimal DeliveryChargeMaxValue => 1000000;

        /// <summary>
        /// Discount must lie between 0 and 100 inclusive.
        /// </summary>
        public decimal DiscountMaxValue => 100;

        public decimal TimeSpentInMinutesMaxValue => 60000;


        #endregion Public Properties

        #region Public Methods

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            var navigationModel = navigationData.GetDataOfType<OrderPartPopupViewNavigationModel>();

            ChargeConversionMode = navigationModel.ChargeToPartConversion;

            // An existing part is mapped into the edit model. Otherwise a new part is built for
            // the service order and takes the order's currency.
            if (navigationModel.OrderPartDataModel != null)
            {
                OrderPart = SydabexMapper.Map<OrderPartEditDataModel>(navigationModel.OrderPartDataModel);
            }
            else
            {
                OrderPart = new OrderPartEditDataModel(navigationModel.ServiceOrderId);
                OrderPart.CurrencyId = navigationModel.CurrencyId;
            }

            // Only parts without an Id get contract discounts loaded and the total recalculated,
            // which happens after the discounts are set. Parts that already have an Id keep their
            // stored values.
            if (this.OrderPart.Id == 0)
            {
                await LoadServiceContractsAsync();
                this.OrderPart.RecalculateTotalPrice();
            }

            IsEditingMode = (this.OrderPart.Id != 0);
            // The text field uses the current culture's short date pattern ("d"). A missing date
            // shows as empty text.
            this.OrderPart.ChargeDateString = this.OrderPart.ChargeDate?.ToString("d") ?? string.Empty;

            await base.InitializeAsync(navigationData);
        }

        #region Commands

        public SydabexCommand CheckHourlyPricingCommand => _checkHourlyPricingCommand ?? (_checkHourlyPricingCommand = new SydabexCommand(() => OrderPart.IsHourlyPricing = !OrderPart.IsHourlyPricing));

        public SydabexCommand CheckIsTaxableCommand => _checkIsTaxableCommand ?? (_checkIsTaxableCommand = new SydabexCommand(() => OrderPart.IsTaxable = !OrderPart.IsTaxable));

        public SydabexCommand ClosePopupCommand => _closePopupCommand ?? (_closePopupCommand = new SydabexCommand(async () =>  await ExecuteAsync(async () => await NavigationService.GoToPreviousPageAsync())));

        public SydabexCommand SaveCommand => _saveCommand ?? (_saveCommand = new SydabexCommand(async () => await ExecuteAsync(async () =>
        {
            // The text field is what the user sees and edits, so its value is copied into
            // ChargeDate before IsValid checks the date.
            this.OrderPart.ChargeDate = DateTime.Parse(this.OrderPart.ChargeDateString);

            // On failure the alert shows the recorded reason and nothing is saved or navigated.
            if (!IsValid(OrderPart))
            {
                await this.NavigationService.AlertAsync(_validationMessage, string.Empty, string.Empty);
                return;
            }

            if (ChargeConversionMode)
            {
                await SaveChargeAsPartAsync();
            }
            else
            {
                await UpsertPartAsync();
            }
        })));

        /// <summary>
        /// Disabled while IsBusy. It passes the current date and the event name that Subscribe
        /// listens on, so the picked date comes back to this view model.
        /// </summary>
        public SydabexCommand SelectChargeDateCommand => _selectChargeDateCommand ??
                (_selectChargeDateCommand = new SydabexCommand(
                    async () =>
                    {
                        var navData = new SelectDatePopupViewNavigationModel()
                        {
                            Date = OrderPart.ChargeDate,
                            EventName = MessagingEnum.ChargeDateSelected.ToString("G")
                        };

                        await NavigationService.PushPopupAsync<SelectDatePopupViewModel>(navData, true, false);
                    }, () => !IsBusy));

        #endregion

        /// <summary>
        /// UpdatedBy is always set to the current employee, while the Created fields are set only
        /// for new parts. A new part sends OrderPartCreated with a null payload; an edit sends
        /// OrderPartEdited with the part itself. Either way the popup closes afterwards.
        /// </summary>
        public async Task UpsertPartAsync()
        {
            var createdById = App.CurrentEmployeeId;
            var createdBy = App.EmployeeAliasFullName;

            OrderPart.UpdatedBy = createdBy;
            OrderPart.UpdatedById = createdById;
            if (OrderPart.Id == 0)
            {
                OrderPart.CreatedById = createdById;
                OrderPart.CreatedBy = createdBy;
                await this.Model.AddOrderPartAsync(OrderPart);
                MessagingCenter.Send<BaseViewModel, object>(this, MessagingEnum.OrderPartCreated.ToString("G"), null);

            }
            else
            {
                await this.Model.UpdateOrderPartAsync(OrderPart);
                MessagingCenter.Send<BaseViewModel, OrderPartEditDataModel>(this, MessagingEnum.OrderPartEdited.ToString("G"), OrderPart);
            }
            await NavigationService.GoToPreviousPageAsync();
        }

        /// <summary>
        /// The checks run in a fixed order and return at the first failure, so only one message is
        /// ever reported.
        /// </summary>
        public bool IsValid(OrderPartEditDataModel orderPart)
        {

            if (orderPart.Price > PriceMaxValue || orderPart.Price < PriceMinValue)
            {
                _validationMessage = Resources.OrderPartPopup_InvalidPrice;
                return false;
            }

            if (orderPart.Quantity > QuantityMaxValue ||
                orderPart.Quantity < QuantityMinValue)
            {
                _validationMessage = Resources.OrderPartPopup_InvalidQuantity;
                return false;
            }

            if (orderPart.TimeSpentInMinutes > TimeSpentInMinutesMaxValue ||
                orderPart.TimeSpentInMinutes < 0)
            {
                _validationMessage = Resources.OrderPartPopup_InvalidTimeSpent;
                return false;
            }

            if (orderPart.Discount > DiscountMaxValue ||
                orderPart.Discount < 0)
            {
                _validationMessage = Resources.OrderPartPopup_InvalidDiscount;
                return false;
            }

            if (orderPart.DeliveryCharge > DeliveryChargeMaxValue ||
                orderPart.DeliveryCharge < 0)
            {
                _validationMessage = Resources.OrderPartPopup_InvalidDeliveryCharge;
                return false;
            }

            // The date must be present. When adding, it may not be before today: yesterday is
            // rejected for a new part but accepted when editing. DateTime.Today is midnight, so
            // any time on today's date passes.
            if (!orderPart.ChargeDate.HasValue || (!IsEditingMode && orderPart.ChargeDate < DateTime.Today))
            {
                _validationMessage = Resources.OrderPartPopup_InvalidChargeDate;
                return false;
            }

      
            return true;
        }

        public override void Subscribe()
        {
            // The handler sets ChargeDate and refreshes the text with the same "d" format used
            // during initialization, so the field and the value agree.
            MessagingCenter.Subscribe<BaseViewModel, DateTime>(this,
                            MessagingEnum.ChargeDateSelected.ToString("G"), (sender, argument) =>
                            {
                                Execute(() =>
                                {
                                    OrderPart.ChargeDate = argument;
                                    OrderPart.ChargeDateString = OrderPart.ChargeDate?.ToString("d") ?? string.Empty;
                                });
                            });
        }

        public override void UnSubscribe()
        {
            MessagingCenter.Unsubscribe<BaseViewModel, DateTime>(this, MessagingEnum.ChargeDateSelected.ToString("G"));
        }

        /// <summary>
        /// Adds the part, closes the popup, then opens the order items list for the same service
        /// order without keeping navigation history. Unlike UpsertPartAsync, it sends no created
        /// message.
        /// </summary>
        public async Task SaveChargeAsPartAsync()
        {
            await this.Model.AddOrderPartAsync(this.OrderPart);
            await NavigationService.GoToPreviousPageAsync();
            var navData = new OrderItemsListViewNavigationData
            {
                ServiceOrderId = this.OrderPart.ServiceOrderId
            };

            await NavigationService.NavigateWithoutHistoryAsync<OrderItemsListViewModel>(
            navData, true, true);
        }

        /// <summary>
        /// Resolves the orders service and copies the contract's parts and repairs discounts onto
        /// the part. InitializeAsync calls this before RecalculateTotalPrice.
        /// </summary>
        private async Task LoadServiceContractsAsync()
        {
            ServiceContractsView serviceOrderContractView = await DependencyResolver.Resolve<IOrdersService>().GetServiceOrderContractViewAsync(this.OrderPart.ServiceOrderId);

            this.OrderPart.ContractPartsDiscount = serviceOrderContractView.ContractPartsDiscount;
            this.OrderPart.ContractRepairsDiscount = serviceOrderContractView.ContractRepairsDiscount;
        }
        #endregion
    }
}
