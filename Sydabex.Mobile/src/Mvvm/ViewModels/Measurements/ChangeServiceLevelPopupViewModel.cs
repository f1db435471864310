/*
 * Drives a popup that lets the user reassign a service order item's service group, service level
 * and service options. InitializeAsync takes the item id from the navigation data, and
 * LoadDataAsync fetches the item's current level information, its option ids and the available
 * groups, fills in a pricing id when none is stored, seeds DataModel and then cascades into
 * reloading levels and options. Changing the group reloads the levels, and a result of exactly one
 * level also reloads the options; changing the level reloads the options. The update command saves
 * the chosen values through Model, broadcasts ServiceLevelUpdated and closes the popup.
 */
using GalaSoft.MvvmLight.Ioc;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Interfaces;
using Sydabex.Data.Filters.Prices;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Mobile.Mvvm.DataModels.OrderItems;
using Sydabex.Mobile.Mvvm.Models.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.Levels.Interfaces;
using Sydabex.Services.Services.Orders.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Sydabex.Core.Helpers;
using Sydabex.Localization.Properties;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements
{
    public class ChangeServiceLevelPopupViewModel : BaseViewModel
    {
        private SydabexCommand _serviceLevelUpdateCommand;
        private SydabexCommand _serviceLevelUpdateCancelCommand;
        private SydabexCommand _applyToAllUnassignedCommand;
        private SydabexCommand _changeServiceLevelCommand;
        private SydabexCommand _changeServiceGroupCommand;
        private Command<ServiceLevelOptionDataModel> _serviceLevelOptionIsCheckedSwitchCommand;
        /// <summary>
        /// Hides the base Model with this typed instance; Cleanup sets it to null, so every command
        /// that calls into Model depends on Cleanup not having run yet.
        /// </summary>
        public new ChangeServiceLevelModel Model { get; set; }
        ChangeServiceLevelDataModel _dataModel;

        /// <summary>
        /// Runs base cleanup first, then disposes DataModel and drops Model, leaving the view model
        /// unusable for further loads or updates.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            DataModel?.Dispose();
            Model = null;
        }

        public ChangeServiceLevelDataModel DataModel
        {
            get
            {
                return _dataModel;
            }
            set
            {
                _dataModel = value;
                OnPropertyChanged(nameof(DataModel));
            }
        }

        public ChangeServiceLevelPopupViewModel()
        {
            Model = new ChangeServiceLevelModel();
            DataModel = new ChangeServiceLevelDataModel();
        }

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            var data = navigationData.GetDataOfType<ChangeServiceLevelPopupViewNavigationModel>();
           
            // The load finishes before base initialization runs, so DataModel is already seeded
            // (or the popup already closed) when InitializeAsync on the base class executes.
            await ExecuteAsync(async () =>
            {
                await LoadDataAsync(data.ServiceOrderItemId);

            }, showShadowAnimation: false);

            await base.InitializeAsync(navigationData);
        }

        public Command<ServiceLevelOptionDataModel> ServiceLevelOptionIsCheckedSwitchCommand
        {
            get
            {
                // Built once and cached; the can-execute delegate refuses the toggle for options
                // whose IsDisabled is true.
                return _serviceLevelOptionIsCheckedSwitchCommand ?? (_serviceLevelOptionIsCheckedSwitchCommand = new Command<ServiceLevelOptionDataModel>((model) =>
                {
                    model.IsChecked = !model.IsChecked;
                }, (model) => 
                {
                    return !model.IsDisabled;
                }));
            }
        }

        public SydabexCommand ApplyToAllUnassignedCommand
        {
            get
            {
                return _applyToAllUnassignedCommand ?? (_applyToAllUnassignedCommand = new SydabexCommand(() =>
                {
                    // Only flips the flag; its value takes effect when UpdateServiceLevelAsync
                    // passes it to the model.
                    DataModel.ApplyToAllUnassigned = !DataModel.ApplyToAllUnassigned;
                }, () => true));
            }
        }

        public SydabexCommand ServiceLevelUpdateCommand
        {
            get
            {
                return _serviceLevelUpdateCommand ?? (_serviceLevelUpdateCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(UpdateServiceLevelAsync, showShadowAnimation: false);
                }));
            }
        }

        public SydabexCommand ServiceLevelUpdateCancelCommand
        {
            get
            {
                return _serviceLevelUpdateCancelCommand ?? (_serviceLevelUpdateCancelCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        await NavigationService.PopPopupAsync();
                    }, showShadowAnimation: false);
                }));
            }
        }

        public SydabexCommand ChangeServiceLevelCommand
        {
            get
            {
                return _changeServiceLevelCommand ?? (_changeServiceLevelCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        await OnServiceLevelChangedAsync();
                    }, showShadowAnimation: false);
                }));
            }
        }

        public SydabexCommand ChangeServiceGroupCommand
        {
            get
            {
                return _changeServiceGroupCommand ?? (_changeServiceGroupCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        await OnServiceGroupChangedAsync();
                    }, showShadowAnimation: false);
                }));
            }
        }

        private async Task UpdateServiceLevelAsync()
        {
            // Without a service group nothing is saved and the popup stays open.
            if (!DataModel.ServiceGroupId.HasValue)
                return;

            // Only the ids of checked options are sent; for example, options 4, 7 and 9 with only
            // 7 and 9 checked send [7, 9]. ServiceLevelId is passed as it stands, even when it is
            // null.
            await Model.UpdateServiceLevelAsync(DataModel.ServiceOrderItemId, Settings.CurrentServiceOrderId, DataModel.ServiceLevelId, DataModel.ApplyToAllUnassigned, DataModel.ServiceGroupId.Value, DataModel.AsFoundStandardGroupId, DataModel.AsLeftStandardGroupId,
                DataModel.ServicePricingId,
                    DataModel
                        .ServiceOptions
                        .Where(item => item.IsChecked)
                        .Select(item => item.ServiceOptionId)
                        .ToArray());

            // Listeners subscribe by the enum name formatted with "G"; the message goes out after
            // the save succeeds and before the popup closes.
            MessagingCenter.Send<BaseViewModel, object>(this, MessagingEnum.ServiceLevelUpdated.ToString("G"), this);

            await NavigationService.PopPopupAsync();
        }

        private async Task OnServiceGroupChangedAsync()
        {
            // With no selected group there is nothing to query, so the current levels and options
            // stay as they are.
            if (DataModel.SelectedServiceGroup == null)
                return;

            var serviceLevels = await Model.GetServiceLevelsAsync(DataModel.ServiceOrderItemId, DataModel.CategoryId, DataModel.SelectedServiceGroup.Value, DataModel.ClientCompanyId, App.CurrentCompanyId, DataModel.ServicePricingId, DataModel.CurrencyId);

            // The collection is updated before the null check, so a null result still reaches
            // DataModel, which decides how to clear the list.
            DataModel.UpdateServiceLevelsCollection(serviceLevels);

            if (serviceLevels == null)
                return;

            // With exactly one level, options are loaded right away for whatever ServiceLevelId
            // DataModel holds after the update; with several, loading waits for the user to pick
            // one.
            if (serviceLevels.Count == 1)
            {
                await OnServiceLevelChangedAsync();
            }
        }

        private async Task OnServiceLevelChangedAsync()
        {
            // A missing level is sent as 0. Unlike the level query, the pricing argument is always
            // null here.
            var serviceOptions = await Model.GetServiceOptionsAsync(DataModel.ServiceOrderItemId, DataModel.CategoryId, DataModel.ServiceLevelId ?? 0, DataModel.ClientCompanyId, App.CurrentCompanyId, null, DataModel.CurrencyId);

            DataModel.UpdateServiceOptionsCollection(serviceOptions);
        }

        public async Task LoadDataAsync(int serviceOrderItemId)
        {
            // The three lookups run one after another; the group lookup uses the item id reported
            // back by the information view.
            var serviceOptionIds = await Model.GetServiceOptionIdsAsync(serviceOrderItemId);

            var serviceLevelInformationView = await Model.GetServiceLevelInformationViewAsync(serviceOrderItemId);

            var serviceGroups = await Model.GetServiceGroupsAsync(serviceLevelInformationView.ServiceOrderItemId);

            // When no groups exist the popup is closed before the alert is shown, and DataModel is
            // never initialized.
            if (!serviceGroups.Any())
            {
                await NavigationService.PopPopupAsync();
                await NavigationService.AlertAsync(Resources.ServiceLevel_NoServiceLevelAvailableMessage, "", "");
                return;
            }

            var context = DependencyResolver.Resolve<ISydabexContext>();
            var serviceService = DependencyResolver.Resolve<IOrdersService>();

            // Fallback when the item has no pricing: searches pricing for the vendor, the current
            // order's currency, the client vendor and the client's local time, for any site.
            if (serviceLevelInformationView.ServicePricingId == null)
            {
                var currencyId = await serviceService.GetCurrencyIdAsync(Settings.CurrentServiceOrderId);

                var servicePricingFilter = new SiteClientServicePricingFilter()
                {
                    ProviderCompanyId = serviceLevelInformationView.VendorCompanyId,
                    CurrencyId = currencyId,
                    ClientVendorId = serviceLevelInformationView.ClientVendorId,
                    Today = context.ClientLocalTime,
                    SiteId = null
                };

                var servicePricingService = DependencyResolver.Resolve<IServicePricingService>();

                var serviceOrderPricingList = await servicePricingService.GetServicePricingSelectViewsAsync(servicePricingFilter);

                // The result is adopted only when exactly one pricing matches; zero, several or a
                // null list leave the pricing id null.
                if (serviceOrderPricingList?.Count == 1)
                {
                    serviceLevelInformationView.ServicePricingId = serviceOrderPricingList.FirstOrDefault()?.ServicePricingId;
                }
            }

            // The company id comes from the resolved context here, while the level and option
            // queries use App.CurrentCompanyId.
            DataModel.Initialize(serviceLevelInformationView.ServiceLevelId, serviceLevelInformationView.ServiceGroupId, serviceLevelInformationView.CategoryId, context.CompanyId, serviceLevelInformationView.ClientCompanyId, serviceLevelInformationView.VendorCompanyId, serviceLevelInformationView.CurrencyId, serviceOrderItemId, serviceLevelInformationView.AsFoundStandardGroupId, serviceLevelInformationView.AsLeftStandardGroupId, serviceOptionIds, serviceLevelInformationView.ServicePricingId, serviceGroups);

            // Loads levels for the group the item already has, which in turn can load its options,
            // so the popup opens showing the current choices.
            await OnServiceGroupChangedAsync();
        }
    }
}
