/*
 * Runs a popup that creates a new asset for a client company and announces it by message.
 * InitializeAsync takes the ClientCompanyId from the navigation data, passes it to the model and
 * loads that client's sites. The user searches products and picks one with SelectProductCommand,
 * or undoes the pick with ChangeProductCommand. NewAssetAddToOrderCommand checks the model,
 * creates the asset, sends AssetCreated with the new id and closes. AssetSearchPopupViewModel
 * subscribes to that message and adds the created asset to the order.
 */
using System.Threading.Tasks;
using Sydabex.Data.Views.Products;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.Products;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.OrderItems
{
    public class AssetCreatePopupViewModel : BaseViewModel
    {
        #region Private Members

        /// <summary>
        /// Backing field for Model. The setter raises change notification so bindings follow a
        /// replaced model.
        /// </summary>
        private AssetCreatePopupModel _model;
        private SydabexCommand _searchProductCommand;
        private SydabexCommand _closePopupWindowCommand;
        private Command<ProductAssetView> _selectProductCommand;
        private SydabexCommand _changeProductCommand;
        private SydabexCommand _newAssetAddToOrderCommand;

        #endregion

        public AssetCreatePopupViewModel()
        {
            Model = new AssetCreatePopupModel();
        }

        #region Properties

        public AssetCreatePopupModel Model
        {
            get => _model;
            set
            {
                _model = value;
                OnPropertyChanged(nameof(Model));
            }
        }

        /// <summary>
        /// Copied from the navigation data and mirrored into the model in InitializeAsync.
        /// </summary>
        public int ClientCompanyId { get; set; }

        #endregion

        #region OverriddenMethods

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            var data = navigationData.GetDataOfType<AssetCreatePopupViewNavigationModel>();
            ClientCompanyId = data.ClientCompanyId;
            // The model needs the company id before loading sites, so this assignment has to come
            // first.
            Model.ClientCompanyId = ClientCompanyId;
            await ExecuteAsync(async () => { await Model.LoadClientSitesAsync(); });
            await base.InitializeAsync(navigationData);
        }

        #endregion

        #region Commands

        public SydabexCommand SearchProductCommand => _searchProductCommand ?? (_searchProductCommand = new SydabexCommand(async () =>
         {
             await ExecuteAsync(async () =>
             {
                 await Model.SearchProductAsync();
             });
         }));

        public SydabexCommand ClosePopupWindowCommand => _closePopupWindowCommand ?? (_closePopupWindowCommand = new SydabexCommand(async () =>
        {
            // Cleanup runs before the popup is popped. Closing this way creates no asset and sends
            // no message.
            Cleanup();
            await NavigationService.PopPopupAsync(animate: true);
        }));

        /// <summary>
        /// The can-execute delegate rejects null items. Selecting copies the id and view into the
        /// model and sets ProductSelected for the view.
        /// </summary>
        public Command<ProductAssetView> SelectProductCommand => _selectProductCommand ?? (_selectProductCommand = new Command<ProductAssetView>(
                                                                    productView =>
                                                                    {
                                                                        Model.ProductId = productView.ProductId;
                                                                        Model.SelectedProduct = productView;
                                                                        Model.ProductSelected = true;
                                                                    },
                                                                    productView => productView != null));

        /// <summary>
        /// Clears the id and the selected flag but leaves SelectedProduct in place. Its can-execute
        /// always returns true.
        /// </summary>
        public SydabexCommand ChangeProductCommand => _changeProductCommand ?? (_changeProductCommand = new SydabexCommand(() =>
                                                     {
                                                         Model.ProductId = null;
                                                         Model.ProductSelected = false;
                                                     },
                                                     () => true));

        public SydabexCommand NewAssetAddToOrderCommand => _newAssetAddToOrderCommand ?? (_newAssetAddToOrderCommand = new SydabexCommand(async () =>
                                                                                      {
                                                                                          await ExecuteAsync(async () =>
                                                                                          {
                                                                                              // If validation fails, an alert is shown and the
                                                                                              // popup stays open, so the user can correct the
                                                                                              // input.
                                                                                              if (Model.IsNotValid())
                                                                                              {
                                                                                                  await NavigationService.AlertAsync(Resources.Sydabex_Asset_Add_ErrorInfo, "", "");
                                                                                                  return;
                                                                                              }

                                                                                              // Creation runs inside the shadow animation helper
                                                                                              // with the text "Creating asset". The message is
                                                                                              // sent only after CreateNewAssetAsync returns.
                                                                                              await ExecuteWithShadowAnimationAsync(async () =>
                                                                                              {
                                                                                                  var createdAsset = await Model.CreateNewAssetAsync();
                                                                                                  // The created asset's id is the payload. The asset
                                                                                                  // search popup uses it to assign, schedule and add
                                                                                                  // the asset to the order.
                                                                                                  MessagingCenter.Send<BaseViewModel, int>(this, nameof(MessagingEnum.AssetCreated), createdAsset.Id);
                                                                                              }, "Creating asset");
                                                                                              // Reached only after a valid input has gone through
                                                                                              // the creation step.
                                                                                              await NavigationService.PopPopupAsync(animate: true);
                                                                                          });

                                                                                      }));
        #endregion
    }
}
