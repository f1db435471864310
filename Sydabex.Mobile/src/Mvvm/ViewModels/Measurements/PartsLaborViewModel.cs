/*
 * Drives the parts-and-labor page of a measurement flow. It loads the part lines of one service
 * order item into OrderItemPartViews and keeps their total charge and total delivery in step with
 * that list. It also opens the edit popup or a delete confirmation for a single line.
 * InitializeAsync must run first, since it sets the item id on PartsLaborModel, fetches the
 * order's currency and builds OrderItemInfoViewModel, all of which the commands read. Every reload
 * goes through LoadOrderItemPartsCommandAsync, which replaces the list and then recomputes both
 * totals.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Enums;
using Sydabex.Data.Views.Orders;
using Sydabex.Data.Views.Orders.ItemParts;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.OrderItems.OrderItemParts;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems.OrderItemParts;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.Orders.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements
{
    /// <summary>
    /// Part lines and totals are exposed here for binding, while PartsLaborModel does the fetching,
    /// deleting and summing.
    /// </summary>
    public sealed class PartsLaborViewModel : BaseMeasurementsViewModel
    {
        private ObservableCollection<ServiceOrderItemPartDataModel> _orderItemPartViews;
        private Command<ServiceOrderItemPartDataModel> _orderItemPartPopupCommand;
        private SydabexCommand _loadOrderItemPartsCommand;
        private Command<ServiceOrderItemPartDataModel> _deleteOrderItemPartCommand;
        private string _errorMessage;
        private bool _isError;
        /// <summary>
        /// Backs the OrderItemTotalCharge property, whose name differs from this field's.
        /// </summary>
        private decimal? _orderItemPartsTotalCharge;
        private decimal? _orderItemPartsTotalDelivery;
        /// <summary>
        /// Currency of the current service order, used as the default for a popup part that carries
        /// none of its own.
        /// </summary>
        private int? _currencyId;

        /// <summary>
        /// Holds the item and order ids and does the data work; Cleanup sets it to null, so the
        /// code that reads it assumes Cleanup has not run yet.
        /// </summary>
        private PartsLaborModel PartsLaborModel { get; set; }

        public override void Cleanup()
        {
            base.Cleanup();

            PartsLaborModel = null;
            OrderItemPartViews = null;
        }

        public PartsLaborViewModel()
        {
            // This page always reports itself as the parts-and-labor page; the value is fixed here
            // and not taken from navigation data.
            CurrentMeasurementViewPage = MeasurementViewPage.PartsAndLabors;
            PartsLaborModel = new PartsLaborModel();
        }

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            var data = navigationData.GetDataOfType<PartsLaborViewNavigationModel>();

            // The id goes both to the base view model and to PartsLaborModel, whose own copy is
            // what the popup command passes on.
            ServiceOrderItemId = data.ServiceOrderItemId;
            PartsLaborModel.ServiceOrderItemId = data.ServiceOrderItemId;

            // The currency is looked up by the order id held in Settings, not by anything in the
            // navigation data.
            CurrencyId = await DependencyResolver.Resolve<IOrdersService>()
                .GetCurrencyIdAsync(Settings.CurrentServiceOrderId);

            // Model initialization is awaited before the first load, so the load and the totals
            // run only after it completes.
            await PartsLaborModel.InitializeData();

            await LoadOrderItemPartsCommandAsync();

            var infoViewNavigationModel = new OrderItemInfoViewNavigationModel
            {
                ServiceOrderItemId = ServiceOrderItemId,
                DisplayAssetPriorityModel = data.DisplayAssetPriorityModel,
            };

            // OrderItemInfoViewModel is created only here, and the popup command reads its
            // DisplayAssetPriorityModel, so that command depends on this line having run.
            OrderItemInfoViewModel = new OrderItemInfoViewModel();
            await OrderItemInfoViewModel.InitializeAsync(infoViewNavigationModel);

            // Base initialization runs last, after the parts list, totals and info header are
            // ready.
            await base.InitializeAsync(navigationData);
        }

        public ObservableCollection<ServiceOrderItemPartDataModel> OrderItemPartViews
        {
            get => _orderItemPartViews;
            set
            {
                // Reference comparison: assigning the same collection instance raises no change,
                // but each reload assigns a new instance and so always notifies.
                if (_orderItemPartViews == value)
                {
                    return;
                }
                _orderItemPartViews = value;
                OnPropertyChanged(nameof(OrderItemPartViews));
            }
        }

        public decimal? OrderItemPartsTotalDelivery
        {
            get { return _orderItemPartsTotalDelivery; }
            set
            {
                if (_orderItemPartsTotalDelivery != value)
                {
                    _orderItemPartsTotalDelivery = value;
                    OnPropertyChanged(nameof(OrderItemPartsTotalDelivery));
                }
            }
        }

        public int? CurrencyId
        {
            get
            { return this._currencyId; }
            set
            {
                if (this._currencyId != value)
                {
                    this._currencyId = value;
                    OnPropertyChanged("CurrencyId");
                }
            }
        }

        public decimal? OrderItemTotalCharge
        {
            get
            { return this._orderItemPartsTotalCharge; }
            set
            {
                if (this._orderItemPartsTotalCharge != value)
                {
                    this._orderItemPartsTotalCharge = value;
                    OnPropertyChanged("OrderItemTotalCharge");
                }
            }
        }

        public string ErrorMessage
        {
            get
            { return this._errorMessage; }
            set
            {
                if (this._errorMessage == value)
                {
                    return;
                }

                this._errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        public bool IsError
        {
            get
            { return this._isError; }
            set
            {
                if (this._isError == value)
                {
                    return;
                }

                this._isError = value;
                OnPropertyChanged("IsError");
            }
        }

        public override void Subscribe()
        {
            // A saved-part message from any BaseViewModel triggers a full reload through the
            // command, so it runs inside ExecuteAsync just like a user-started reload.
            MessagingCenter.Subscribe<BaseViewModel>(this, MessagingEnum.OrderItemPartSaved.ToString("G"), (sender) =>
              {
                  LoadOrderItemPartsCommand.Execute(null);
              });

            base.Subscribe();
        }

        public override void UnSubscribe()
        {
            // Uses the same message key as Subscribe; without this call the handler stays
            // registered for this instance.
            MessagingCenter.Unsubscribe<BaseViewModel>(this, MessagingEnum.OrderItemPartSaved.ToString("G"));

            base.UnSubscribe();
        }

        public SydabexCommand LoadOrderItemPartsCommand => _loadOrderItemPartsCommand ?? (_loadOrderItemPartsCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                await LoadOrderItemPartsCommandAsync();
            });
        }));

        public Command<ServiceOrderItemPartDataModel> OrderItemPartPopupCommand => _orderItemPartPopupCommand ?? (_orderItemPartPopupCommand = new Command<ServiceOrderItemPartDataModel>(async (view) =>
        {
            await ExecuteAsync(async () =>
            {
                // The popup gets a ServiceOrderItemPartView built from the tapped line, plus the
                // item and order ids taken from PartsLaborModel.
                var viewPopup = new ServiceOrderItemPartPopupView(view.ToModel<ServiceOrderItemPartView>(), PartsLaborModel.ServiceOrderItemId, PartsLaborModel.ServiceOrderId);

                // A part with no currency falls back to the order currency loaded in
                // InitializeAsync, while a part that already has one keeps it.
                if (!viewPopup.CurrencyId.HasValue)
                {
                    viewPopup.CurrencyId = this.CurrencyId;
                }
                var navData = new OrderItemPartPopupViewNavigationModel
                {
                    ItemPartPopupView = viewPopup,
                    ServiceOrderItemId = ServiceOrderItemId,
                    DisplayAssetPriorityModel = this.OrderItemInfoViewModel.DisplayAssetPriorityModel
                };

                await NavigationService.NavigateToAsync<OrderItemPartPopupViewModel>(navData);
            });
        }));

        /// <summary>
        /// Can execute only while IsBusy is false; a null argument does nothing, and no alert is
        /// shown.
        /// </summary>
        public Command<ServiceOrderItemPartDataModel> DeleteOrderItemPartCommand =>
            _deleteOrderItemPartCommand ?? (_deleteOrderItemPartCommand = new Command<ServiceOrderItemPartDataModel>(async (view) =>
            {
                await ExecuteAsync(async () =>
                {
                    if (view != null)
                    {
                        var navData = new AlertViewNavigationModel
                        {
                            Message = Resources.Sydabex_OrderItemPart_DeleteConfirmation,
                            IsConfirmationAlert = true,
                            AcceptDelegate = async () =>
                            {
                                // On accept, the delete is awaited before the reload, so the
                                // refreshed list and both totals no longer include the removed
                                // line.
                                await DeleteOrderItemPartComandAsync(view.ServiceOrderItemPartId);
                                await LoadOrderItemPartsCommandAsync();
                            }
                        };

                        await NavigationService.PushPopupAsync<Mvvm.ViewModels.Alerts.AlertViewModel>(navData);
                    }
                });
            }, (ServiceOrderItemPartDataModel view) => { return !IsBusy; }));

        private async Task LoadOrderItemPartsCommandAsync()
        {
            // The whole collection is replaced rather than edited in place, so the binding sees a
            // new list and the totals below are computed from it.
            OrderItemPartViews =
                (await PartsLaborModel.GetServiceOrderItemPartViewsAsync()).ToObservableCollection();

            RecalculateOrderItemPartsTotalAsync();
        }

        private async Task DeleteOrderItemPartComandAsync(int serviceOrderItemPartId)
        {
            await PartsLaborModel.DeleteOrderItemPartAsync(serviceOrderItemPartId);
        }

        /// <summary>
        /// Both totals are computed by PartsLaborModel from the current OrderItemPartViews; this
        /// runs synchronously after every load, so the totals never lag behind the list.
        /// </summary>
        private void RecalculateOrderItemPartsTotalAsync()
        {
            OrderItemTotalCharge = PartsLaborModel.RecalculateOrderItemPartsTotal(OrderItemPartViews);
            this.OrderItemPartsTotalDelivery = PartsLaborModel.RecalculateOrderItemPartsTotalDelivery(OrderItemPartViews);
        }

    }
}
