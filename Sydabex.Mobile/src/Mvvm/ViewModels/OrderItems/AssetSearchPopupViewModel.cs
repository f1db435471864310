/*
 * Runs a popup for finding assets of a client company and adding them to a service order, from
 * either the client's own assets or agreement assets. InitializeAsync loads order and company ids
 * and the ids of assets already on the order into the model. It may restore an earlier search
 * string, then runs the asset search. It also asks the order repository for a master agreement id
 * and uses it to choose between loading that agreement's assets and a plain agreement search. Each
 * add sends AssetAddedToOrder with the asset id. Assets created from here come back through the
 * AssetCreated subscription.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Data.Views.Assets;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.OrderItems;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using ServiceOrderCommon.Storage.Repositories.Orders.Interfaces;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.OrderItems
{
    public class AssetSearchPopupViewModel : BaseViewModel
    {
        #region Private members

        /// <summary>
        /// Backing field for Model, which holds the search strings, ids and result lists that the
        /// commands work on.
        /// </summary>
        private AssetSearchPopupModel _model;

        private SydabexCommand _searchAssetCommand;
        private SydabexCommand _searchAgreementAssetCommand;
        private SydabexCommand _createAssetCommand;
        private Command<ClientAssetView> _addAssetToServiceOrderCommand;
        private Command<ClientAssetView> _addAgreementAssetToServiceOrderCommand;
        private Command<ClientAssetView> _showAgreementAssetChildrenCommand;
        private SydabexCommand _closePopupWindowCommand;

        #endregion

        #region Properties

        public AssetSearchPopupModel Model
        {
            get => _model;
            set
            {
                _model = value;
                OnPropertyChanged(nameof(Model));
            }
        }

        public AssetSearchPopupViewModel()
        {
            Model = new AssetSearchPopupModel();
        }

        #endregion

        #region OverriddenMethods

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            var data = navigationData.GetDataOfType<AssetSearchPopupViewNavigationModel>();
            Model.ClientCompanyId = data.ClientCompanyId;
            Model.ServiceOrderId = data.ServiceOrderId;
            // Stores the ids of assets already on the order. ExistingAssetViews must not be null,
            // because Select throws on a null source.
            Model.ExistingAssetIds = data.ExistingAssetViews.Select(item => item.AssetId).ToList();

            // When earlier results and a non-blank search string are passed in, the search
            // strings are restored and the searches run again with them.
            if (data.SearchResultAssetViews.IsAny() && data.SearchString.IsNotNullOrWhiteSpace())
            {
                Model.AssetSearchString = data.SearchString;
                Model.AgreementAssetSearchString = data.SearchString;
            }
            else
            {
                // Only the plain asset search string is reset here. The agreement search string
                // keeps whatever value the model already had.
                Model.AssetSearchString = string.Empty;
            }

            await ExecuteAsync(async () =>
            {
                // The asset search runs first, with either the restored string or an empty one.
                await Model.SearchAssetAsync();

                // The repository is resolved when this runs, not injected. The master agreement id
                // decides how agreement assets are loaded.
                var serviceOrderRepository = DependencyResolver.Resolve<IServiceOrderRepository>();
                Model.MasterAgreementId = await serviceOrderRepository.GetMasterAgreementIdAsync(Model.ServiceOrderId);
                Model.IsMasterAgreementExist = Model.MasterAgreementId.HasValue;
                // With a master agreement, its asset list is loaded. Without one, the agreement
                // search runs with the current agreement search string.
                if (Model.MasterAgreementId.HasValue)
                {
                    await Model.LoadMasterAgreementAssetAsync();
                }
                else
                {
                    await Model.SearchAgreementAssetAsync();
                }
            });

            await base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Handles AssetCreated, which is sent by the create popup opened from CreateAssetCommand.
        /// </summary>
        public override void Subscribe()
        {
            MessagingCenter.Subscribe<BaseViewModel, int>(this, nameof(MessagingEnum.AssetCreated), async (sender, assetId) =>
            {

                await ExecuteAsync(async () =>
                {

                    // Order matters here: the asset is first tried for vendor assignment. Its
                    // schedule segment is looked up next, and only then is it added to the order
                    // with that segment.
                    await Model.TryAssignAssetToVendorAsync(assetId);
                    var scheduleSegmentId = await Model.GetScheduleSegmentIdAsync(assetId);
                    await Model.AddNewAssetAsync(new[] { assetId }, scheduleSegmentId);

                    // Others are told the new asset is on the order, then this search popup also
                    // closes. The create popup has already closed itself.
                    MessagingCenter.Send<BaseViewModel, int>(this, nameof(MessagingEnum.AssetAddedToOrder), assetId);
                    await NavigationService.PopPopupAsync(animate: true);
                });
            });
        }

        /// <summary>
        /// Removes the AssetCreated handler, so a later creation does not trigger adds through this
        /// instance.
        /// </summary>
        public override void UnSubscribe()
        {
            MessagingCenter.Unsubscribe<BaseViewModel, int>(this, nameof(MessagingEnum.AssetCreated));
        }

        #endregion

        #region Commands

        /// <summary>
        /// Search Asset List based on search text
        /// </summary>
        public SydabexCommand SearchAssetCommand => _searchAssetCommand ?? (_searchAssetCommand = new SydabexCommand(async () =>
                                                   {
                                                       await ExecuteAsync(async () =>
                                                       {
                                                           await Model.SearchAssetAsync();
                                                       });

                                                   }));

        /// <summary>
        /// Search Agreement Asset List based on search text
        /// </summary>
        public SydabexCommand SearchAgreementAssetCommand => _searchAgreementAssetCommand ?? (_searchAgreementAssetCommand = new SydabexCommand(async () =>
                                                      {
                                                          await ExecuteAsync(async () =>
                                                          {
                                                              await Model.SearchAgreementAssetAsync();
                                                          });
                                                      }));

        /// <summary>
        /// Create Asset popup window command
        /// </summary>
        public SydabexCommand CreateAssetCommand => _createAssetCommand ?? (_createAssetCommand = new SydabexCommand(async () =>
                                                   {
                                                       var navigationModel = new AssetCreatePopupViewNavigationModel { ClientCompanyId = Model.ClientCompanyId };
                                                       await NavigationService.PushPopupAsync<AssetCreatePopupViewModel>(navigationModel);
                                                   }));


        /// <summary>
        /// Close PopUp window command
        /// </summary>
        public SydabexCommand ClosePopupWindowCommand => _closePopupWindowCommand ?? (_closePopupWindowCommand = new SydabexCommand(async () =>
                                                  {
                                                      await NavigationService.PopPopupAsync(true);
                                                  }));

        /// <summary>
        /// Add Asset To Service Order Command
        /// </summary>
        public Command<ClientAssetView> AddAssetToServiceOrderCommand => _addAssetToServiceOrderCommand ?? (_addAssetToServiceOrderCommand = new Command<ClientAssetView>(async (asset) =>
                                                                       {
                                                                           await ExecuteAsync(async () =>
                                                                           {
                                                                               // The schedule segment is looked up for the single
                                                                               // asset, which is then added as a one-element array.
                                                                               var scheduleSegmentId = await Model.GetScheduleSegmentIdAsync(asset.AssetId);
                                                                               await Model.AddNewAssetAsync(new[] { asset.AssetId }, scheduleSegmentId);

                                                                               // The added asset is removed from the shown results,
                                                                               // so it cannot be picked twice from this list.
                                                                               Model.RemoveItemFromCollection(asset);

                                                                               MessagingCenter.Send<BaseViewModel, int>(this, nameof(MessagingEnum.AssetAddedToOrder), asset.AssetId);
                                                                           });
                                                                       }));

        /// <summary>
        /// Show agreement child assets 
        /// </summary>
        public Command<ClientAssetView> ShowAgreementAssetChildrenCommand => _showAgreementAssetChildrenCommand ?? (_showAgreementAssetChildrenCommand = new Command<ClientAssetView>(async (asset) =>
                                                                           {
                                                                               await ExecuteAsync(async () =>
                                                                               {
                                                                                   // Null assets and assets without children are
                                                                                   // ignored. No popup opens for them.
                                                                                   if (asset != null && asset.ChildrenAssets.IsAny())
                                                                                   {
                                                                                       // The child assets are copied into an
                                                                                       // ObservableCollection for the child list popup.
                                                                                       var navigationModel = new ChildrenAssetListViewNavigationModel { ChildrenAssetViews = asset.ChildrenAssets.ToObservableCollection() };

                                                                                       await NavigationService.PushPopupAsync<ChildrenAssetListViewModel>(navigationModel);

                                                                                   }
                                                                               });
                                                                           }));

        /// <summary>
        /// Add Agreement Asset To Service Order Command
        /// </summary>
        public Command<ClientAssetView> AddAgreementAssetToServiceOrderCommand => _addAgreementAssetToServiceOrderCommand ?? (_addAgreementAssetToServiceOrderCommand = new Command<ClientAssetView>(async (agreementAsset) =>
                                                                    {
                                                                        await ExecuteAsync(async () =>
                                                                        {
                                                                            // Unlike the plain add, this path does not look up a
                                                                            // schedule segment or remove the item locally.
                                                                            // Instead the whole list is reloaded below.
                                                                            await Model.AddAgreementAssetToServiceOrderAsync(agreementAsset.AssetId);
                                                                            // The agreement list is reloaded after
                                                                            // adding, so the list shows the state after the
                                                                            // change.
                                                                            if (Model.MasterAgreementId.HasValue)
                                                                                await Model.LoadMasterAgreementAssetAsync();
                                                                            else
                                                                                await Model.SearchAgreementAssetAsync();

                                                                            // Sent after the reload, so listeners react once the
                                                                            // list already shows the change.
                                                                            MessagingCenter.Send<BaseViewModel, int>(this, nameof(MessagingEnum.AssetAddedToOrder), agreementAsset.AssetId);
                                                                        });
                                                                    }));
        #endregion
    }
}
