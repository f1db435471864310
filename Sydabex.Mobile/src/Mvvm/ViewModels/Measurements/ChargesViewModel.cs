/*
 * Shows and edits the charges for one service order item within the measurements flow.
 * InitializeAsync reads the item id from navigation data and rebuilds ChargesModel around it. It
 * then loads the three totals with their override flags, the hourly task prices and the status
 * history, and initializes an OrderItemInfoViewModel whose order id supplies the currency symbol.
 * Commands parse and persist edited totals, toggle override flags and save changed task time,
 * always through Model using ServiceOrderItemId. A WorkStatusUpdated message reloads the status
 * history while the view model is subscribed.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Data.Extensions;
using Sydabex.Data.Views.OrderItems;
using Sydabex.Data.Views.OrderItems.OrderItemTasks;
using Sydabex.Data.Views.Orders.Items;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.OrderItems;
using Sydabex.Mobile.Mvvm.Models.OrderItems;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.Orders.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Mobile.Enums;
using System.Collections.ObjectModel;
using Xamarin.Forms;


namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements
{
    /// <summary>
    /// Each total has a nullable decimal value and a formatted text twin: the text is what the user
    /// edits, and the value is what gets validated and sent to Model.
    /// </summary>
    internal sealed class ChargesViewModel : BaseMeasurementsViewModel
    {
        private ObservableCollection<OrderItemTaskPricingDataModel> _taskPrices;
        private bool _overrideServiceTotal;
        private bool _overridePartsTotal;
        private bool _overrideRepairsTotal;
        private bool _isHourlyTaskPricesExists;
        /// <summary>
        /// The int key of each pair is a display value computed in
        /// LoadServiceOrderItemStatusHistoryViewsAsync: 1 for the first entry, 0 for an entry on
        /// the same date as the last date change, otherwise a rounded day offset from the first
        /// entry.
        /// </summary>
        private ObservableCollection<KeyValuePair<int, ServiceOrderItemStatusHistoryView>> _orderItemStatusHistoryViews;
        private Command<OrderItemTaskPricingDataModel> _changeTimeSpentCommand;
        private SydabexCommand _overrideServiceTotalCommand;
        private SydabexCommand _overridePartsTotalCommand;
        private SydabexCommand _overrideRepairsTotalCommand;
        private SydabexCommand _changeServiceTotalCommand;
        private SydabexCommand _changePartsTotalCommand;
        private SydabexCommand _changeRepairsTotalCommand;
        private string _currencySymbol;
        /// <summary>
        /// Null until loaded; a null total is shown as "0.00" because its text is built with
        /// GetValueOrDefault.
        /// </summary>
        private decimal? _serviceTotal;
        private decimal? _partsTotal;
        private decimal? _repairsTotal;
        private string _serviceTotalText;
        private string _partsTotalText;
        private string _repairsTotalText;

        /// <summary>
        /// Releases the collections and the model after the base cleanup. Model is null afterwards,
        /// so InitializeAsync has to run again before any command that calls Model.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            TaskPrices = null;
            OrderItemStatusHistoryViews = null;
            Model = null;
        }

        /// <summary>
        /// Evaluates to 10,000,000. The override commands compare against this property, while the
        /// change commands compare against the same number written inline, so both must be changed
        /// together.
        /// </summary>
        public decimal ChargesValidLimit { get; } = decimal.Parse("10000000");

        private ChargesModel Model { get; set; }

        public string CurrencySymbol
        {
            get { return _currencySymbol; }
            set
            {
                if (value == _currencySymbol) { return; }
                _currencySymbol = value;
                OnPropertyChanged(nameof(CurrencySymbol));
            }
        }

        /// <summary>
        /// Bound to the editable field; it is parsed only when ChangeServiceTotalCommand runs, not
        /// on every keystroke.
        /// </summary>
        public string ServiceTotalText
        {
            get { return _serviceTotalText; }
            set
            {
                if (value == _serviceTotalText) { return; }
                _serviceTotalText = value;
                RaisePropertyChanged(nameof(ServiceTotalText));
            }
        }

        public decimal? ServiceTotal
        {
            get { return _serviceTotal; }
            set
            {
                if (value == _serviceTotal) { return; }
                _serviceTotal = value;
                RaisePropertyChanged(nameof(ServiceTotal));
            }
        }

        public decimal? PartsTotal
        {
            get { return _partsTotal; }
            set
            {
                if (value == _partsTotal) { return; }
                _partsTotal = value;
                RaisePropertyChanged(nameof(PartsTotal));
            }
        }

        public string PartsTotalText
        {
            get { return _partsTotalText; }
            set
            {
                if (value == _partsTotalText) { return; }
                _partsTotalText = value;
                RaisePropertyChanged(nameof(PartsTotalText));
            }
        }

        public decimal? RepairsTotal
        {
            get { return _repairsTotal; }
            set
            {
                if (value == _repairsTotal) { return; }
                _repairsTotal = value;
                RaisePropertyChanged(nameof(RepairsTotal));
            }
        }

        public string RepairsTotalText
        {
            get { return _repairsTotalText; }
            set
            {
                if (value == _repairsTotalText) { return; }
                _repairsTotalText = value;
                RaisePropertyChanged(nameof(RepairsTotalText));
            }
        }

        /// <summary>
        /// Setting this only updates the view; persisting the flag happens in
        /// OverrideServiceTotalCommand.
        /// </summary>
        public bool OverrideServiceTotal
        {
            get => _overrideServiceTotal;
            set
            {
                if (value == _overrideServiceTotal) { return; }

                _overrideServiceTotal = value;
                OnPropertyChanged(nameof(OverrideServiceTotal));
            }
        }

        /// <summary>
        /// Replaced as a whole on each reload rather than edited in place, so the view is notified
        /// through this setter.
        /// </summary>
        public ObservableCollection<KeyValuePair<int, ServiceOrderItemStatusHistoryView>> OrderItemStatusHistoryViews
        {
            get => _orderItemStatusHistoryViews;
            set
            {
                if (Equals(value, _orderItemStatusHistoryViews)) { return; }

                _orderItemStatusHistoryViews = value;
                OnPropertyChanged(nameof(OrderItemStatusHistoryViews));
            }
        }

        public bool OverridePartsTotal
        {
            get => _overridePartsTotal;
            set
            {
                if (value == _overridePartsTotal) { return; }

                _overridePartsTotal = value;
                OnPropertyChanged(nameof(OverridePartsTotal));
            }
        }

        public bool OverrideRepairsTotal
        {
            get => _overrideRepairsTotal;
            set
            {
                if (value == _overrideRepairsTotal) { return; }

                _overrideRepairsTotal = value;
                OnPropertyChanged(nameof(OverrideRepairsTotal));
            }
        }

        public ObservableCollection<OrderItemTaskPricingDataModel> TaskPrices
        {
            get => _taskPrices;
            set
            {
                if (Equals(value, _taskPrices)) { return; }

                _taskPrices = value;
                OnPropertyChanged(nameof(TaskPrices));
            }
        }

        public bool IsHourlyTaskPricesExists
        {
            get => _isHourlyTaskPricesExists;
            set
            {
                if (value == _isHourlyTaskPricesExists) { return; }

                _isHourlyTaskPricesExists = value;
                OnPropertyChanged(nameof(IsHourlyTaskPricesExists));
            }
        }

        /// <summary>
        /// Gives Model a non-null value before navigation; InitializeAsync replaces it with one
        /// that carries the item id.
        /// </summary>
        public ChargesViewModel()
        {
            Model = new ChargesModel();
        }

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            var data = navigationData.GetDataOfType<ChargesViewNavigationModel>();

            ServiceOrderItemId = data.ServiceOrderItemId;

            CurrentMeasurementViewPage = MeasurementViewPage.Charges;

            // The model must hold the item id before the three loads below, since their Model
            // calls take no id argument.
            Model = new ChargesModel()
            {
                ServiecOrderItemId = ServiceOrderItemId
            };

            ServiceOrderItemId = data.ServiceOrderItemId;

            // These awaits run in sequence, so the totals, task prices and history are all set
            // before the info view model is created.
            await GetOrderItemChargesInfoAsync();
            await LoadTaskPricingViewsAsync();
            await LoadServiceOrderItemStatusHistoryViewsAsync();

            var model = new OrderItemInfoViewNavigationModel
            {
                ServiceOrderItemId = ServiceOrderItemId,
                DisplayAssetPriorityModel = data.DisplayAssetPriorityModel
            };

            OrderItemInfoViewModel = new OrderItemInfoViewModel();
            await OrderItemInfoViewModel.InitializeAsync(model);
            // Must follow OrderItemInfoViewModel initialization, because the order id is read from
            // its loaded Model.
            await InitializeOrderCurrencySymbolAsync(OrderItemInfoViewModel.Model.ServiceOrderId);

            // The base initialization runs last, after every property on this view model has been
            // filled.
            await base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Resolves the orders service on each call and turns the order's culture name into a
        /// currency symbol.
        /// </summary>
        private async Task InitializeOrderCurrencySymbolAsync(int serviceOrderId)
        {
            var ordersService = DependencyResolver.Resolve<IOrdersService>();

            var currencyCulture = await ordersService.GetCurrencyCultureAsync(serviceOrderId);

            // A null, empty or whitespace culture name falls back to the invariant culture, whose
            // currency symbol is the generic "¤". A name that .NET does not recognise makes
            // GetCultureInfo throw CultureNotFoundException.
            CurrencySymbol = string.IsNullOrWhiteSpace(currencyCulture)
                ? System.Globalization.CultureInfo.InvariantCulture.NumberFormat.CurrencySymbol
                : System.Globalization.CultureInfo.GetCultureInfo(currencyCulture).NumberFormat.CurrencySymbol;

        }

        public Command<OrderItemTaskPricingDataModel> ChangeTimeSpentCommand
        {
            get
            {

                // Created on first access and cached. The parameter is the task price row whose
                // TimeSpent the user changed.
                return _changeTimeSpentCommand ?? (_changeTimeSpentCommand = new Command<OrderItemTaskPricingDataModel>(async view =>
                {
                    await ExecuteAsync(async () =>
                    {
                        await UpdateTimeSpentAsync(view);
                    }, false);
                }));
            }
        }

        public SydabexCommand OverrideServiceTotalCommand
        {
            get
            {
                return _overrideServiceTotalCommand ?? (_overrideServiceTotalCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        // A null total compares as false here, so it passes the limit check and is
                        // sent as null.
                        if (ServiceTotal > ChargesValidLimit)
                        {
                            await NavigationService.AlertAsync(Resources.Charges_ServiceChargeValidation, "");
                            return;
                        }

                        // The flag is flipped before the save, so the call receives the new state
                        // along with the unchanged total.
                        OverrideServiceTotal = !OverrideServiceTotal;


                        await Model.OverrideServiceTotalAsync(ServiceOrderItemId, ServiceTotal, OverrideServiceTotal);
                    }, false);
                }));
            }
        }

        public SydabexCommand OverridePartsTotalCommand
        {
            get
            {
                return _overridePartsTotalCommand ?? (_overridePartsTotalCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        if (PartsTotal > ChargesValidLimit)
                        {
                            await NavigationService.AlertAsync(Resources.Charges_PartsChargeValidation, "");
                            return;
                        }

                        OverridePartsTotal = !OverridePartsTotal;

                        await Model.OverridePartsTotalAsync(ServiceOrderItemId, PartsTotal, OverridePartsTotal);
                    }, false);
                }));
            }
        }

        public SydabexCommand OverrideRepairsTotalCommand
        {
            get
            {
                return _overrideRepairsTotalCommand ?? (_overrideRepairsTotalCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        if (RepairsTotal > ChargesValidLimit)
                        {
                            await NavigationService.AlertAsync(Resources.Charges_RepairsChargeValidation, "");
                            return;
                        }

                        OverrideRepairsTotal = !OverrideRepairsTotal;

                        await Model.OverrideRepairsTotalAsync(ServiceOrderItemId, RepairsTotal, OverrideRepairsTotal);
                    }, false);
                }));
            }
        }

        public SydabexCommand ChangeServiceTotalCommand
        {
            get
            {
                return _changeServiceTotalCommand ?? (_changeServiceTotalCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        // decimal.TryParse uses the current culture, so the decimal separator the
                        // user types must match it. Empty or non-numeric text shows the
                        // invalid-value alert and leaves ServiceTotal unchanged.
                        if (!decimal.TryParse(ServiceTotalText, out var value))
                        {
                            await NavigationService.AlertAsync(Resources.Sydabex_ValueIsNotValid, "");
                            return;
                        }
                        // Only an upper bound is checked: "10000000" passes, "10000000.01" is
                        // rejected, and negative values are accepted.
                        if (value > 10000000) 
                        {
                            await NavigationService.AlertAsync(Resources.Charges_ServiceChargeValidation, "");
                            return;
                        }

                        ServiceTotal = value;
                        // Reformats the entered text, so "12.5" becomes "12.50" in the field after
                        // it is accepted.
                        ServiceTotalText = $"{ServiceTotal.GetValueOrDefault():0.00}";

                        // Saves the new total with the current override flag, which this command
                        // leaves as it is.
                        await Model.OverrideServiceTotalAsync(ServiceOrderItemId, ServiceTotal, OverrideServiceTotal);
                    }, false);
                }));
            }
        }

        public SydabexCommand ChangePartsTotalCommand
        {
            get
            {
                return _changePartsTotalCommand ?? (_changePartsTotalCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        // Same parse, limit and reformat steps as ChangeServiceTotalCommand,
                        // applied to the parts total.
                        if (!decimal.TryParse(PartsTotalText, out var value))
                        {
                            await NavigationService.AlertAsync(Resources.Sydabex_ValueIsNotValid, "");
                            return;
                        }

                        if (value > 10000000)
                        {
                            await NavigationService.AlertAsync(Resources.Charges_PartsChargeValidation, "");
                            return;
                        }

                        PartsTotal = value;
                        PartsTotalText = $"{PartsTotal.GetValueOrDefault():0.00}";

                        await Model.OverridePartsTotalAsync(ServiceOrderItemId, PartsTotal, OverridePartsTotal);
                    }, false);
                }));
            }
        }

        public SydabexCommand ChangeRepairsTotalCommand
        {
            get
            {
                return _changeRepairsTotalCommand ?? (_changeRepairsTotalCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        // Same parse, limit and reformat steps as ChangeServiceTotalCommand,
                        // applied to the repairs total.
                        if (!decimal.TryParse(RepairsTotalText, out var value))
                        {
                            await NavigationService.AlertAsync(Resources.Sydabex_ValueIsNotValid, "");
                            return;
                        }

                        if (value > 10000000)
                        {
                            await NavigationService.AlertAsync(Resources.Charges_RepairsChargeValidation, "");
                            return;
                        }

                        RepairsTotal = value;
                        RepairsTotalText = $"{RepairsTotal.GetValueOrDefault():0.00}";

                        await Model.OverrideRepairsTotalAsync(ServiceOrderItemId, RepairsTotal, OverrideRepairsTotal);
                    }, false);
                }));
            }
        }

        /// <summary>
        /// Fills the totals, the override flags and the formatted texts from a single charges view.
        /// </summary>
        private async Task GetOrderItemChargesInfoAsync()
        {
            var orderItemChargesView = await Model.GetOrderItemChargesView();
            // With no view, every field keeps its earlier value: null totals, false flags and null
            // texts on a first load.
            if (orderItemChargesView == null) { return; }

            ServiceTotal = orderItemChargesView.ServiceTotal;
            RepairsTotal = orderItemChargesView.RepairsTotal;
            PartsTotal = orderItemChargesView.PartsTotal;

            OverrideServiceTotal = orderItemChargesView.OverrideServiceTotal;
            OverrideRepairsTotal = orderItemChargesView.OverrideRepairsTotal;
            OverridePartsTotal = orderItemChargesView.OverridePartsTotal;

            // The texts are set after the values so that they show the loaded totals; a null total
            // shows as "0.00".
            ServiceTotalText = $"{ServiceTotal.GetValueOrDefault():0.00}";
            RepairsTotalText = $"{RepairsTotal.GetValueOrDefault():0.00}";
            PartsTotalText = $"{PartsTotal.GetValueOrDefault():0.00}";
        }

        /// <summary>
        /// Maps the hourly task pricing views to data models and replaces TaskPrices with a new
        /// collection on every call.
        /// </summary>
        private async Task LoadTaskPricingViewsAsync()
        {
            var taskPrices = (await Model.GetHourlyTaskPricingViewsAsync()).ToModel<List<OrderItemTaskPricingDataModel>>();

            TaskPrices = taskPrices.ToObservableCollection();

            // Drives whether the hourly pricing section is shown; an empty list sets it to false.
            IsHourlyTaskPricesExists = TaskPrices.Any();
        }

        /// <summary>
        /// Saves the task's new time, then refreshes both the item's service total and the task
        /// price rows.
        /// </summary>
        private async Task UpdateTimeSpentAsync(OrderItemTaskPricingDataModel model)
        {
            await Model.UpdateTimeSpentAsync(model.ServiceOrderItemTaskId, model.TimeSpent);

            // The server recomputes the item's service total after the time change; only that
            // total is read from the returned view.
            var orderItemTaskChangeView = await Model.GetOrderItemTaskChargeViewAsync(model.ServiceOrderItemTaskId);
            ServiceTotal = orderItemTaskChangeView.OrderItemServiceTotal;
            ServiceTotalText = $"{ServiceTotal.GetValueOrDefault():0.00}";

            // Raised explicitly because the setter stays silent when the recomputed total equals
            // the old one.
            OnPropertyChanged(nameof(ServiceTotal));

            // Reloads the rows so that the prices derived from the new time are shown.
            await LoadTaskPricingViewsAsync();
        }
        
        private async Task LoadServiceOrderItemStatusHistoryViewsAsync()
        {
            var serviceOrderItemStatusHistoryViews = await Model.GetServiceOrderItemStatusHistoryViewsAsync();

            // A null or empty result returns early, leaving the previously shown history in place.
            if (serviceOrderItemStatusHistoryViews == null || serviceOrderItemStatusHistoryViews.Count == 0) { return; }

            var orderItemStatusHistoryViews = new ObservableCollection<KeyValuePair<int, ServiceOrderItemStatusHistoryView>>();

            // Tracks the date of the most recent entry that started a new date; each later entry
            // is compared against it.
            var date = serviceOrderItemStatusHistoryViews.FirstOrDefault().CreatedOn.Date;

            for (int index = 0; index < serviceOrderItemStatusHistoryViews.Count; index++)
            {
                // The first entry always gets key 1 and sets the baseline for the day offsets.
                if (index == 0)
                {
                    orderItemStatusHistoryViews.Add(new KeyValuePair<int, ServiceOrderItemStatusHistoryView>(1, serviceOrderItemStatusHistoryViews[index]));
                }
                else
                {
                    // An entry on the same date as the last date change gets key 0.
                    if (serviceOrderItemStatusHistoryViews[index].CreatedOn.Date == date)
                    {
                        orderItemStatusHistoryViews.Add(new KeyValuePair<int, ServiceOrderItemStatusHistoryView>(0, serviceOrderItemStatusHistoryViews[index]));
                    }
                    else
                    {
                        // The gap is measured from the first entry's full timestamp, not its date.
                        // For example, with the first entry at 10:00 and this one at 09:00 two
                        // dates later, the gap is 47 hours, or about 1.958 days.
                        var abc = serviceOrderItemStatusHistoryViews[index].CreatedOn - serviceOrderItemStatusHistoryViews.FirstOrDefault().CreatedOn;
                        // Continuing the example, 1.958 + 1 = 2.958, which rounds to 3. Math.Round
                        // rounds exact halves to even, so 2.5 gives 2. A first entry at 23:00 and
                        // this one at 01:00 on the next date give 0.083 + 1, which rounds to 1.
                        var hight = Math.Round(abc.TotalDays + 1);
                        // The rounded double has no fraction, so its string form parses back as an
                        // int.
                        orderItemStatusHistoryViews.Add(new KeyValuePair<int, ServiceOrderItemStatusHistoryView>(Int32.Parse(hight.ToString()), serviceOrderItemStatusHistoryViews[index]));
                        // Moves the tracked date forward, so following entries on this same date
                        // get key 0.
                        date = serviceOrderItemStatusHistoryViews[index].CreatedOn.Date;
                    }
                }
            }

            // The results depend on the order in which the model returns the entries, since the
            // first one sets the baseline.
            OrderItemStatusHistoryViews = orderItemStatusHistoryViews;
        }

        /// <summary>
        /// Listens only for messages sent with a sender typed as BaseViewModel and an object
        /// argument; the message name is the enum member's name, produced by format "G".
        /// </summary>
        public override void Subscribe()
        {
            // Reloads only the status history, since the work status change affects that list and
            // not the totals.
            MessagingCenter.Subscribe<BaseViewModel, object>(this, MessagingEnum.WorkStatusUpdated.ToString("G"),
                async (sender, argument) =>
                {
                    await LoadServiceOrderItemStatusHistoryViewsAsync();

                });
            base.Subscribe();
        }

        /// <summary>
        /// Must use the same sender type, argument type and message name as Subscribe, or the
        /// subscription stays registered.
        /// </summary>
        public override void UnSubscribe()
        {
            MessagingCenter.Unsubscribe<BaseViewModel, object>(this, MessagingEnum.WorkStatusUpdated.ToString("G"));

            base.UnSubscribe();
        }
        
    }
}
