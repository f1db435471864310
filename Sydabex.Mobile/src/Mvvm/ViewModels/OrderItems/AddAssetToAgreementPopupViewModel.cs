/*
 * Drives a popup that attaches one asset to a service agreement item and points a service order
 * item at that agreement. InitializeAsync copies the ids from navigation data into fields, loads
 * the master agreement's asset view to build the confirmation text, then loads the candidate
 * service plans and preselects the only one when exactly one comes back. SelectServicePlanCommand
 * keeps the plans' IsSelected flags and SelectedServicePlan in step. AddAssetToAgreementCommand
 * uses the stored ids with the selected plan to write both changes, broadcast a message and close
 * the popup.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Data.Views.Agreements;
using Sydabex.Data.Views.Assets;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.OrderItems;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Agreements;
using Sydabex.Services.Services.Assets.Interfaces;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.OrderItems
{
    public class AddAssetToAgreementPopupViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Bound text built from a localized format with the asset name filled in; it is set once
        /// during initialization.
        /// </summary>
        private string _confirmationString;

        private ClientAssetView _masterAgreementAssetView;

        private ObservableCollection<AgreementItemServicePlanModel> _agreementItemServicePlanViews;
        private AgreementItemServicePlanModel _selectedServicePlan;

        private SydabexCommand _addAssetToAgreementCommand;
        private SydabexCommand _closePopupWindowCommand;
        private Command<AgreementItemServicePlanModel> _selectServicePlanCommand;

        /// <summary>
        /// These ids are copied from navigation data in InitializeAsync and read later by the add
        /// command, so that command relies on initialization having run.
        /// </summary>
        private int _serviceOrderItemId;
        private int _masterAgreementId;
        private int _assetId;

        #endregion Fields

        #region Properties

        public string ConfirmationString
        {
            get => _confirmationString;
            set
            {
                _confirmationString = value;
                OnPropertyChanged(nameof(ConfirmationString));
            }
        }

        public ClientAssetView MasterAgreementAssetView
        {
            get => _masterAgreementAssetView;
            set
            {
                _masterAgreementAssetView = value;
                OnPropertyChanged(nameof(MasterAgreementAssetView));
            }
        }

        public AgreementItemServicePlanModel SelectedServicePlan
        {
            get => _selectedServicePlan;
            set
            {
                _selectedServicePlan = value;
                OnPropertyChanged(nameof(SelectedServicePlan));
            }
        }

        public ObservableCollection<AgreementItemServicePlanModel> AgreementItemServicePlanModels
        {
            get => _agreementItemServicePlanViews;
            set
            {
                _agreementItemServicePlanViews = value;
                OnPropertyChanged(nameof(AgreementItemServicePlanModels));
            }
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Does nothing until a plan is chosen. The asset is first added to the chosen agreement
        /// item, and then the order item is moved to the master agreement and that item. Only after
        /// both writes does the AssetAddedToAgreementItem message go out, so subscribers that
        /// reload see the finished state before the popup closes.
        /// </summary>
        public SydabexCommand AddAssetToAgreementCommand => _addAssetToAgreementCommand ?? (_addAssetToAgreementCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                if (SelectedServicePlan == null)
                    return;

                await DependencyResolver.Resolve<IAgreementAssetService>()
                    .AddAssetsToAgreementItemAsync(SelectedServicePlan.ServiceAgreementItemId, new[] { _assetId });

                await DependencyResolver.Resolve<IServiceOrderItemService>()
                    .UpdateAgreementAsync(_serviceOrderItemId, _masterAgreementId, SelectedServicePlan.ServiceAgreementItemId);

                MessagingCenter.Send<BaseViewModel>(this, nameof(MessagingEnum.AssetAddedToAgreementItem));

                await NavigationService.PopPopupAsync();

            }, false, false);
        }));

        /// <summary>
        /// Selection is matched by ServiceAgreementItemId rather than by reference: with plans 4, 7
        /// and 9 and a tap on 7, only plan 7 ends up with IsSelected true and the other two are
        /// cleared. A null argument leaves the flags and the selection unchanged.
        /// </summary>
        public Command<AgreementItemServicePlanModel> SelectServicePlanCommand => _selectServicePlanCommand ?? (_selectServicePlanCommand = new Command<AgreementItemServicePlanModel>((AgreementItemServicePlanModel servicePlan) =>
        {
            if (servicePlan == null)
                return;

            foreach (var agreementServicePlanView in AgreementItemServicePlanModels)
            {
                agreementServicePlanView.IsSelected =
                        (agreementServicePlanView.ServiceAgreementItemId == servicePlan.ServiceAgreementItemId) ?
                        true :
                        false;
            }

            SelectedServicePlan = servicePlan;

        }));

        public SydabexCommand ClosePopupWindowCommand => _closePopupWindowCommand ?? (_closePopupWindowCommand = new SydabexCommand(async () =>
        {
            await NavigationService.PopPopupAsync();
        }));

        #endregion Commands

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            var data = navigationData.GetDataOfType<AddAssetToAgreementPopupViewNavigationModel>();

            _serviceOrderItemId = data.ServiceOrderItemServiceId;

            _masterAgreementId = data.MasterAgreementId;

            _assetId = data.AssetId;

            await LoadMasterAgreementViewAsync(data.MasterAgreementId, data.ClientCompanyId);

            // Must follow the master agreement lookup, because the message takes the asset name
            // from the view that call stores.
            ComposeConfirmationMessage(MasterAgreementAssetView.AssetName);

            await LoadAgreementItemServicePlanModelsAsync(data.MasterAgreementId, data.AssetId);

            // With exactly one plan, that plan is taken as the selection so the add command can
            // run without a tap; this writes the field directly and raises no property change.
            // With zero or several plans the selection stays as it was.
            if (AgreementItemServicePlanModels.Count == 1)
            {
                _selectedServicePlan = AgreementItemServicePlanModels.FirstOrDefault();
            }

            await base.InitializeAsync(navigationData);
        }

        private async Task LoadAgreementItemServicePlanModelsAsync(int masterAgreementId, int assetId)
        {
            // Plans are fetched for the master agreement and asset ids and mapped into bindable
            // models, replacing the whole collection.
            List<AgreementItemServicePlanView> views = await DependencyResolver.Resolve<IServiceAgreementItemService>()
                .GetAgreementItemServicePlanViewsAsync(masterAgreementId, assetId);

            AgreementItemServicePlanModels = SydabexMapper.Map<ObservableCollection<AgreementItemServicePlanModel>>(views);

            if (AgreementItemServicePlanModels.Count == 1)
            {
                SelectedServicePlan = AgreementItemServicePlanModels.FirstOrDefault();
            }
        }

        private async Task LoadMasterAgreementViewAsync(int masterAgreementId, int clientCompanyId)
        {
            MasterAgreementAssetView = await DependencyResolver.Resolve<IAssetService>()
                .GetMasterAgreemntAssetViewAsync(masterAgreementId, clientCompanyId);
        }

        private void ComposeConfirmationMessage(string assetName)
        {
            ConfirmationString = String.Format(Resources.ServiceOrder_Not_ServiceAgreement_Assets_Confirmation, assetName);
        }
    }
}
