/*
 * Shows the service charges of one service order, lets the user filter them by name, and turns a
 * picked charge into an order part. InitializeAsync has to run first. It copies the order id into
 * the model and the currency id onto the view model, then loads the charges, and the commands read
 * those values later. Picking a charge converts it through the model, stamps the currency on the
 * result and opens the part popup. Cancelling returns to the order item list for the same order.
 * Each command is created lazily on first access and reused after that.
 */
using Sydabex.Core.Lib.Extensions;
using Sydabex.Data.Views.ServiceCharges;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.Orders;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.NavigationServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Orders
{
    /// <summary>
    /// Lists service charges for an order and turns a chosen charge into an order part.
    /// </summary>
    public class AddChargesViewModel : BaseViewModel
    {
        /// <summary>
        /// These backing fields start null. Each command property fills its field on first access
        /// and returns that same instance on every later access.
        /// </summary>
        private SydabexCommand _cancelCommand;
        private string _chargeSearchName;
        private Xamarin.Forms.Command<ServiceChargePriceView> _selectChargeCommand;
        private SydabexCommand _searchChargeNameCommand;
      

        /// <summary>
        /// Set only in InitializeAsync. Until then it is 0, and a part converted before
        /// initialization would carry currency 0.
        /// </summary>
        public int CurrencyId { get; set; }

        public AddChargesViewModel()
        {
            // Model is non-null from construction on. InitializeAsync later sets its order id and
            // loads its charges.
            Model = new AddChargesModel();
        }

        public AddChargesModel Model { get; set; }

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            // The caller's navigation payload supplies both the order id and the currency id read
            // below.
            var navigationModel = navigationData.GetDataOfType<AddChargesViewNavigationData>();
      
            Model.ServiceOrderId = navigationModel.ServiceOrderId;
            // The currency is kept here, not in the model, and stamped onto each part made from a
            // charge.
            CurrencyId = navigationModel.CurrencyId;
            // Charges are loaded inside ExecuteAsync. The base initialization is awaited only
            // after loading has finished.
            await ExecuteAsync(async () =>
            {
                await Model.LoadChargesAsync();
            });

            await base.InitializeAsync(navigationData);
        }

        public SydabexCommand CancelCommand => _cancelCommand ?? (_cancelCommand =
                                                          new SydabexCommand(async () =>
                                                          {
                                                              // The navigation runs inside ExecuteAsync, like the
                                                              // other asynchronous work in this view model.
                                                              await ExecuteAsync(async () =>
                                                              {
                                                                  // Cancel goes back to the order item list without
                                                                  // leaving this screen in history.
                                                                  var navModel = new OrderItemsListViewNavigationData
                                                                  {
                                                                      ServiceOrderId = Model.ServiceOrderId
                                                                  };

                                                                  await NavigationService
                                                                      .NavigateWithoutHistoryAsync<OrderItemsListViewModel>(navModel, true, true);
                                                              });
                                                          }));

        public string ChargeSearchName
        {
            get => _chargeSearchName;
            set
            {
                // There is no equality check, so every assignment raises PropertyChanged, even
                // when the text is unchanged.
                _chargeSearchName = value;
                OnPropertyChanged(nameof(ChargeSearchName));
            }
        }
        /// <summary>
        /// This is a generic Xamarin.Forms command. The tapped ServiceChargePriceView arrives as
        /// the command parameter and goes straight to the model's conversion.
        /// </summary>
        public Command<ServiceChargePriceView> SelectChargeCommand => _selectChargeCommand ?? (_selectChargeCommand = new Xamarin.Forms.Command<ServiceChargePriceView>(
                                                                          async (view) =>
                                                                          {
                                                                              await ExecuteAsync(async () =>
                                                                              {
                                                                                  // The converted part gets the order's currency
                                                                                  // before it is handed to the part popup.
                                                                                  var part = await Model.TransformChargeToPart(view);
                                                                                  part.CurrencyId = CurrencyId;
                                                                                  // ChargeToPartConversion tells the part popup the
                                                                                  // data came from a charge rather than an existing
                                                                                  // part.
                                                                                  var navModel = new OrderPartPopupViewNavigationModel
                                                                                  {
                                                                                      ChargeToPartConversion = true,
                                                                                      OrderPartDataModel = part
                                                                                  };
                                                                                  // This line is reached only if the conversion
                                                                                  // completed. An exception from TransformChargeToPart
                                                                                  // skips the popup navigation.
                                                                                  await NavigationService.NavigateToAsync<OrderPartPopupViewModel>(navModel, true, true);
                                                                              });
                                                                          }));
        /// <summary>
        /// Search only runs with a non-blank term; the can-execute check is evaluated by the
        /// command, so the view may need to requery it after ChargeSearchName changes.
        /// </summary>
        public SydabexCommand SearchChargeNameCommand => _searchChargeNameCommand ?? (_searchChargeNameCommand =
                                                                new SydabexCommand(() =>
                                                                {
                                                                    // SearchChargesByName is called synchronously with
                                                                    // the current ChargeSearchName, so the non-async
                                                                    // Execute wrapper is used instead of ExecuteAsync.
                                                                    Execute(() =>
                                                                    {
                                                                        Model.SearchChargesByName(ChargeSearchName);
                                                                    });
                                                                }, () =>
                                                                {
                                                                    return ChargeSearchName.IsNotNullOrWhiteSpace();
                                                                }));
    }
}
