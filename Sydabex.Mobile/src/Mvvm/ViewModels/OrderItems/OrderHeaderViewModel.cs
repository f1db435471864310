/*
 * Backs the header of one service order. InitializeAsync reads the order id from the navigation
 * data, loads the header model, and then decides whether the browser link is shown. The commands
 * open the order's web page, mark the order Ready, open a copy-order popup and share a bug report,
 * and each one runs inside ExecuteAsync. A MessagingCenter subscription keeps IsOrderCanBeReady
 * current whenever an item change is announced, and UnSubscribe removes that handler.
 */
#region Using Directives

using Sydabex.Core.Helpers;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Helpers;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.Orders;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Orders;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.BugReport.Interfaces;
using Sydabex.Services.Services.Orders.Interfaces;

using System;
using System.Threading.Tasks;
using Sydabex.Core.Utils;
using Xamarin.Forms;

using Resolver = Sydabex.Core.DependencyInjection.DependencyResolver;

#endregion



namespace Sydabex.Mobile.Mvvm.ViewModels.OrderItems
{
    public class OrderHeaderViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Holds the loaded header. The Model setter has no equality check, so assigning the same
        /// instance still raises a change notification.
        /// </summary>
        private OrderHeaderModel _model;
        /// <summary>
        /// Backing fields for the commands. Each command is built the first time its property is
        /// read and is reused after that.
        /// </summary>
        private SydabexCommand _openOrderInBrowserCommand;
        private bool _openOrderInBrowserVisible;
        private SydabexCommand _copyOrderCommand;
        private SydabexCommand _setReadyStatusCommand;
        private SydabexCommand _contactSupportCommand;

        #endregion
        #region  Constructors

        public OrderHeaderViewModel()
        {
            // Gives bindings a non-null model before InitializeAsync fills it.
            Model = new OrderHeaderModel();
        }

        #endregion
        #region  Properties

        public OrderHeaderModel Model
        {
            get => _model;
            set
            {
                _model = value;
                OnPropertyChanged(nameof(Model));
            }
        }

        #endregion

        #region Interface Impl.

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            var data = navigationData.GetDataOfType<OrderInfoViewNavigationModel>();

            // The visibility flag below is set only after this load has finished.
            await ExecuteAsync(async () => { await Model.LoadModelAsync(data.ServiceOrderId); }, showShadowAnimation: false);

            // Uses the id from the navigation data rather than from the model. If the device is
            // online, an id of 0 gives false and an id of 15 gives true; if it is offline, the
            // result is always false.
            OpenOrderInBrowserVisible = NetworkStatus.InternetAvailable() && data.ServiceOrderId > 0;
            await base.InitializeAsync(navigationData);
        }

        public bool OpenOrderInBrowserVisible
        {
            get => _openOrderInBrowserVisible;
            set
            {
                _openOrderInBrowserVisible = value;
                OnPropertyChanged(nameof(OpenOrderInBrowserVisible));
            }
        }

        public SydabexCommand OpenOrderInBrowserCommand => _openOrderInBrowserCommand ?? (_openOrderInBrowserCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                var launcher = Resolver.Resolve<ISydabexFileSystem>();
                // The Guid comes from the loaded model, so the link points to the order that
                // LoadModelAsync read.
                string uri = $"{UrlUtils.ComposeBaseByDomainUrl(Settings.SelectedDomain)}/work/Orders/Info/{Model.Guid}";
                await launcher.LaunchUriAsync(uri);
            }, showShadowAnimation: false);
        }));

        public SydabexCommand SetReadyStatusCommand => _setReadyStatusCommand ?? (_setReadyStatusCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                // When the model says the order cannot be Ready, the user sees an alert and no
                // service call is made.
                if (!Model.IsOrderCanBeReady)
                {
                    await NavigationService.AlertAsync(string.Join(Environment.NewLine, Resources.ServiceOrder_OrderCanNotBeSetAsReady), "", "");
                    return;
                }
                // The two assignments below run only after the service call returns; if it throws,
                // the local state stays unchanged.
                await Resolver.Resolve<IOrdersService>().SetReadyStatusToOrderAsync(Model.ServiceOrderId);
                Model.IsOrderCanBeReady = false;
                Model.OrderStatus = ServiceOrderStatus.Ready;

                // Tells other view models, which subscribe with BaseViewModel as the sender type,
                // that the order is now Ready.
                MessagingCenter.Send<BaseViewModel>(this, MessagingEnum.ServiceOrderStatusChangedToReady.ToString("G"));
            });
        }));

        public SydabexCommand CopyOrderCommand => _copyOrderCommand ?? (_copyOrderCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                // The popup receives only the order id.
                var copyOrderPopupViewNavigationModel = new CopyOrderPopupViewNavigationModel(Model.ServiceOrderId);
                await NavigationService.PushPopupAsync<CopyOrderPopupViewModel>(copyOrderPopupViewNavigationModel);
            });
        }));

        public SydabexCommand ContactSupportCommand => _contactSupportCommand ?? (_contactSupportCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                await Resolver.Resolve<IBugReportService>().ShareBugReportAsync();
            }, showShadowAnimation: false);
        }));

        #endregion

        #region Subscribe

        public override void Subscribe()
        {
            // The handler ignores the sender. If the order is already Ready, the && stops
            // evaluation and the flag becomes false without asking the service. Otherwise the flag
            // takes the service's answer for this order id.
            MessagingCenter.Subscribe<BaseViewModel>(this, MessagingEnum.ServiceOrderItemChanged.ToString("G"),
                async (sender) =>
                {
                    await ExecuteAsync(async () => { Model.IsOrderCanBeReady = Model.OrderStatus != ServiceOrderStatus.Ready && await Resolver.Resolve<IOrdersService>().IsOrderReadyToCompleteAsync(Model.ServiceOrderId); }, showShadowAnimation: false);
                });
            base.Subscribe();
        }

        public override void UnSubscribe()
        {
            // Must use the same sender type and message name as Subscribe, or the handler stays
            // registered.
            MessagingCenter.Unsubscribe<BaseViewModel>(this, MessagingEnum.ServiceOrderItemChanged.ToString("G"));
            base.UnSubscribe();
        }

        #endregion
    }
}
