/*
 * Backs the orders list screen, whose data and list logic live in an OrdersListModel that the
 * constructor creates and Cleanup disposes. InitializeAsync loads the header, the sync status and
 * the order list, then may open a sync popup or a reminder to sync. Commands open popups, switch
 * between the client and internal lists, open an order's items and log out after confirmation.
 * Subscribe registers MessagingCenter handlers that refresh the model on sync and order events,
 * and it creates the search subject, whose text reaches the model through a 250 ms throttle.
 * UnSubscribe removes those handlers and disposes the subject, so the two calls must be paired.
 */
using Sydabex.Core.Helpers;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.Orders;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.NavigationServices;
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Sydabex.Core.DependencyInjection;
using Sydabex.Authorization.Interfaces;
using DependencyResolver = Sydabex.Core.DependencyInjection.DependencyResolver;

namespace Sydabex.Mobile.Mvvm.ViewModels.Orders
{
    public class OrdersListViewModel : BaseViewModel
    {
        private string _searchOrderNumber;
        private OrdersListModel _model;

        private Command<OrderBaseModel> _selectOrderCommand;
        private Command<string> _switchTabCommand;

        private SydabexCommand _loadOrderListCommand;
        private SydabexCommand _searchOrderNumberCommand;
        private SydabexCommand _syncOrdersCommand;
        private SydabexCommand _logoutCommand;
        private SydabexCommand _searchClientCompanyCommand;

        #region Subjects

        /// <summary>
        /// Created in Subscribe and disposed in UnSubscribe; the search command pushes into it, so
        /// searching needs Subscribe to have run first.
        /// </summary>
        private Subject<string> _searchOrderNumberSubject;

        #endregion

        /// <summary>
        /// The model is disposed after the base cleanup; the null check covers a model set to null
        /// through the public setter.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            Model?.Dispose();
        }

        #region Properties

        public OrdersListModel Model
        {
            get => _model;
            set
            {
                // Assigning the same instance returns early, so no change notification fires.
                if (value == _model)
                    return;

                _model = value;
                OnPropertyChanged(nameof(Model));
            }
        }

        public string SearchOrderNumber
        {
            get => _searchOrderNumber;
            set
            {
                if (value == _searchOrderNumber)
                    return;

                _searchOrderNumber = value;
                OnPropertyChanged(nameof(SearchOrderNumber));
            }
        }

        #endregion
        #region Commands

        /// <summary>
        /// Can run whenever the search text is not null, so an empty string after clearing the box
        /// still goes to the filter. Execution only pushes the text into the subject; filtering
        /// happens in the throttled subscription set up in Subscribe.
        /// </summary>
        public SydabexCommand SearchOrderNumberCommand => _searchOrderNumberCommand ?? (_searchOrderNumberCommand = new SydabexCommand(() =>
        {
            Execute(() =>
            {
                _searchOrderNumberSubject.OnNext(SearchOrderNumber);
            });
        },
        () =>
        {
            return SearchOrderNumber != null;
        }));

        /// <summary>
        /// The logout steps sit in the AcceptDelegate handed to the confirmation alert, so they run
        /// from the alert rather than when this command runs. Single sign-on logout comes first
        /// when it is available, then the stored employee is reset. Only after both does navigation
        /// to the login screen start, and it goes there without history.
        /// </summary>
        public SydabexCommand LogoutCommand => _logoutCommand ?? (_logoutCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                AlertViewNavigationModel alertNavigationData = new AlertViewNavigationModel
                {
                    Message = Resources.Sydabex_Logout_Confirmation,
                    IsConfirmationAlert = true,
                    AcceptDelegate = async () =>
                    {
						if (Settings.IsSingleSignOnAvailable)
                        {
							await DependencyResolver.Resolve<ISingleSignOnService>().LogoutAsync();
						}

						ResetEmployee();
                        await NavigationService.NavigateWithoutHistoryAsync<LoginViewModel>(null, true, true);
                    }
                };

                await NavigationService.PushPopupAsync<AlertViewModel>(alertNavigationData, true, false);
            }, false, true);
        }));

        public SydabexCommand LoadOrderListCommand => _loadOrderListCommand ?? (_loadOrderListCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                await Model.LoadOrderListCommandAsync();
            }, false, false);
        }));

        /// <summary>
        /// Opens the sync popup with ExecutedFromBackground set to false. The popup that
        /// InitializeAsync opens sets it to true.
        /// </summary>
        public SydabexCommand SyncOrdersCommand => _syncOrdersCommand ?? (_syncOrdersCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                SyncServiceOrderViewNavigationModel modal = new SyncServiceOrderViewNavigationModel
                {
                    ExecutedFromBackground = false
                };

                await NavigationService.PushPopupAsync<SyncServiceOrderViewModel>(modal, false, false);
            }, false, false);
        }));

        public SydabexCommand SearchClientCompanyCommand => _searchClientCompanyCommand ?? (_searchClientCompanyCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                await NavigationService.PushPopupAsync<ClientCompanySelectorViewModel>(null, true, true);
            }, false, false);
        }));

        /// <summary>
        /// The tab index arrives as a string from the view. "1" selects the client list and "2" the
        /// internal list. Any other integer, such as "3", clears both flags, and text that does not
        /// parse leaves both flags unchanged.
        /// </summary>
        public Command<string> SwitchTabCommand => _switchTabCommand ?? (_switchTabCommand = new Command<string>((string selectedIndex) =>
        {
            if (Int32.TryParse(selectedIndex, out int result))
            {
                Model.ClientOrderListSelected = result == 1;
                Model.InternalOrderListSelected = result == 2;
            }
        }));

        /// <summary>
        /// Null orders are ignored. This command opens the order's items without history, whereas
        /// the ServiceOrderSelected handler in Subscribe opens the same page through
        /// NavigateToAsync.
        /// </summary>
        public Command<OrderBaseModel> SelectOrderCommand => _selectOrderCommand ?? (_selectOrderCommand = new Command<OrderBaseModel>(async (OrderBaseModel order) =>
        {
            await ExecuteAsync(async () =>
            {
                if (order == null)
                    return;

                var navigationModel = new OrderItemsListViewNavigationData
                {
                    ServiceOrderId = order.ServiceOrderId
                };

                await NavigationService.NavigateWithoutHistoryAsync<OrderItemsListViewModel>(navigationModel, true, true);
            }, false, false);
        }));

        #endregion

        /// <summary>
        /// The header, the sync status and the order list load one after another before any popup
        /// is considered.
        /// </summary>
        public override async Task InitializeAsync(INavigationData navigationData)
        {
            await ExecuteAsync(async () =>
            {
                await Model.InitHeaderViewAsync();

                await Model.UpdateHeaderSyncViewAsync();

                await Model.LoadOrderListCommandAsync();

            }, false, false);

            var ordersListViewNavigationData = navigationData?.GetDataOfType<OrdersListViewNavigationModel>();
            // Comparing with true covers both null navigation data and a null navigation model; in
            // either case no sync popup opens.
            if (ordersListViewNavigationData?.RunSynchronizationProcess == true)
            {
                var modal = new SyncServiceOrderViewNavigationModel
                {
                    ExecutedFromBackground = true
                };

                await NavigationService.PushPopupAsync<SyncServiceOrderViewModel>(modal, false, true);
            }

            // The reminder appears only when more than one hour has passed since the last sync. A
            // last sync at 09:00 and a start at 10:30 gives 1.5 hours and shows it, while exactly
            // one hour does not.
            if (Settings.IsOrderListOpenedFirst)
            {
                TimeSpan oneHour = TimeSpan.FromHours(1);
                var timeDifference = DateTime.Now - Model.LastSyncDate;

                if(timeDifference > oneHour)
                    await NavigationService.PushPopupAsync<RemindToSyncPopupViewModel>(null, true, false);
            }

            await base.InitializeAsync(navigationData);
        }

        public override void Subscribe()
        {
            // Runs the same header, sync status and list refresh as InitializeAsync whenever
            // orders are updated.
            MessagingCenter.Subscribe<BaseViewModel, bool>(
                 subscriber: this,
                 message: nameof(MessagingEnum.ServiceOrdersUpdated),
                 callback: async (BaseViewModel sender, bool argument) =>
                 {
                     await ExecuteAsync(async () =>
                     {
                         await Model.InitHeaderViewAsync();

                         await Model.UpdateHeaderSyncViewAsync();

                         await this.Model.LoadOrderListCommandAsync();

                     }, false, false);
                 });

            // The payload carries the new sync days and time, which go straight to the next sync
            // display; the ScheduledSynchronizationDue handler below recomputes that display from
            // the stored settings instead.
            MessagingCenter.Subscribe<BaseViewModel, (System.Collections.Generic.List<DayOfWeek>, TimeSpan)>(
                subscriber: this,
                message: nameof(MessagingEnum.SynchronizationScheduleUpdated),
                callback: (BaseViewModel sender, (System.Collections.Generic.List<DayOfWeek>, TimeSpan) argument) =>
                {
                    Execute(() =>
                    {
                        this.Model.UpdateNextSyncDateDisplay(argument.Item1, argument.Item2);
                    });
                });

            MessagingCenter.Subscribe<BaseViewModel, int>(
                subscriber: this,
                message: nameof(MessagingEnum.ServiceOrderSelected),
                callback: async (BaseViewModel sender, int argument) =>
                {
                    await ExecuteAsync(async () =>
                    {
                        OrderItemsListViewNavigationData modal = new OrderItemsListViewNavigationData
                        {
                            ServiceOrderId = argument
                        };

                        await NavigationService.NavigateToAsync<OrderItemsListViewModel>(modal, true, true);
                    }, false, false);
                });

            MessagingCenter.Subscribe<BaseViewModel, object>(
                subscriber: this,
                message: nameof(MessagingEnum.ScheduledSynchronizationDue),
                callback: (BaseViewModel sender, object argument) =>
                {
                    Execute(() =>
                    {
                        Model.UpdateNextSyncDateDisplay(Settings.SynchronizeOnDays, Settings.SynchronizeOnTime);
                    });
                });

            MessagingCenter.Subscribe<BaseViewModel, object>(
                subscriber: this,
                message: nameof(MessagingEnum.SynchronizationSuccess),
                callback: (BaseViewModel sender, object argument) =>
                {
                    Execute(() =>
                    {
                        Model.AllowUserToWork();
                    });
                });



            // Throttle passes a value on only after 250 ms without a newer one: typing 1, 12 and
            // 123 a few milliseconds apart yields one filter call 250 ms after the last keystroke.
            // The handler reads the SearchOrderNumber property rather than the pushed value, so it
            // filters on the text that is current when it fires.
            _searchOrderNumberSubject = new Subject<string>();

            _searchOrderNumberSubject
                .Throttle(TimeSpan.FromMilliseconds(250))
                .Subscribe(events =>
                {
                    Model.FilterOrdersByNumber(SearchOrderNumber);
                });
        }

        /// <summary>
        /// MessagingCenter matches subscriptions by message name and type arguments, so each
        /// Unsubscribe here repeats the exact generic arguments of its Subscribe; a mismatch would
        /// leave the handler registered.
        /// </summary>
        public override void UnSubscribe()
        {
            MessagingCenter.Unsubscribe<BaseViewModel, bool>(
                 subscriber: this,
                 message: nameof(MessagingEnum.ServiceOrdersUpdated));

            MessagingCenter.Unsubscribe<BaseViewModel, int>(
                subscriber: this,
                message: nameof(MessagingEnum.ServiceOrderSelected));

            MessagingCenter.Unsubscribe<BaseViewModel, object>(
                subscriber: this,
                message: nameof(MessagingEnum.SynchronizationSuccess));

            MessagingCenter.Unsubscribe<BaseViewModel, object>(
                subscriber: this,
                message: nameof(MessagingEnum.ScheduledSynchronizationDue));

            MessagingCenter.Unsubscribe<BaseViewModel, (System.Collections.Generic.List<DayOfWeek>, TimeSpan)>(
                subscriber: this,
                message: nameof(MessagingEnum.SynchronizationScheduleUpdated));

            // Disposing the subject drops the throttled search subscription, and pushing into it
            // afterwards throws. The search command therefore must not run until Subscribe creates
            // a new subject.
            _searchOrderNumberSubject.Dispose();
        }

        /// <summary>
        /// The model is created here so it exists before InitializeAsync, Subscribe or any command
        /// reads it.
        /// </summary>
        public OrdersListViewModel() : base()
        {
            Model = new OrdersListModel();
        }
    }
}
