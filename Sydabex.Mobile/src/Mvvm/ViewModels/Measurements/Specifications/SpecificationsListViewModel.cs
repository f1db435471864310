/*
 * Shows the measurement specifications available for a measurement batch and lets the user pick
 * one. The constructor creates the data model and model. InitializeAsync copies the navigation ids
 * into this view model and the data model, loads the standard counters to choose a starting
 * filter, loads the list and then sets up an order item info view model. The refresh, filter,
 * group, search and sort commands all work on SpecificationsListDataModel; the reloads pass in
 * Model. Choosing a specification applies it through the model, broadcasts any error text under
 * StandardSelected and returns to the previous page.
 */
using MeasurementCommon.Storage.Views;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Mobile.Mvvm.Models.Measurements;
using Sydabex.Mobile.Mvvm.Models.Measurements.Specifications;
using Sydabex.Mobile.Mvvm.ViewModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Localization.Properties;
using Sydabex.Services.Services.Standards.Interfaces;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Data.Views.OrderItems;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements.Specifications
{
    internal class SpecificationsListViewModel : BaseMeasurementsViewModel
    {
        #region Public Implementations

        /// <summary>
        /// After this Model is null, so no command on this instance should reload or select again.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            DataModel?.Dispose();
            Model = null;
        }


        #endregion



        #region Public Properties

        /// <summary>
        /// Typing only stores the text; the list is filtered only when
        /// SearchSpecificationNameCommand runs.
        /// </summary>
        private string _specificationSearchName;

        public SpecificationsListDataModel DataModel
        {
            get { return _dataModel; }
            set
            {
                // Uses Equals, so assigning an instance equal to the current one raises no
                // notification.
                if (Equals(value, _dataModel)) return;
                _dataModel = value;
                OnPropertyChanged(nameof(DataModel));
            }
        }

        public SpecificationsListModel Model
        {
            get => _model;
            set
            {
                if (Equals(value, _model)) return;
                _model = value;
                RaisePropertyChanged(nameof(Model));
            }
        }


        public string SpecificationSearchName
        {
            get => _specificationSearchName;
            set
            {
                if (value == _specificationSearchName)
                    return;

                _specificationSearchName = value;

                OnPropertyChanged(nameof(SpecificationSearchName));
            }
        }

        #endregion

        #region Commands

        private SydabexCommand _refreshSpecificationsListCommand;
        public SydabexCommand RefreshSpecificationsListCommand
        {
            get
            {
                return _refreshSpecificationsListCommand ?? (_refreshSpecificationsListCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(RefreshSpecificationListAsync);
                }));
            }
        }


        private SydabexCommand _cancelCommand;
        public SydabexCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () => {
                        await NavigationService.GoToPreviousPageAsync();
                    });
                }));
            }
        }

        private SydabexCommand _searchSpecificationNameCommand;
        public SydabexCommand SearchSpecificationNameCommand
        {
            get
            {
                // The search runs synchronously on the data model without reloading from the
                // model.
                return _searchSpecificationNameCommand ?? (_searchSpecificationNameCommand = new SydabexCommand(() =>
                {
                    Execute(() =>
                    {
                        DataModel.SearchSpecificationsByName(SpecificationSearchName);
                    });
                }));
            }
        }

        private SydabexCommand _showStandardGroupNamesCommand;
        public SydabexCommand ShowStandardGroupNamesCommand
        {
            get
            {
                return _showStandardGroupNamesCommand ?? (_showStandardGroupNamesCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(async () =>
                    {
                        // The service is resolved and the group names are fetched again on every
                        // tap.
                        var groups = await DependencyResolver.Resolve<IStandardGroupService>().GetStandardGroupNameViewAsync();
                        // "Any" is prepended as the first choice; for groups A and B the sheet
                        // shows Any, A, B.
                        var result = groups.Select(x => x.StandardGroupName).Prepend(Resources.Common_Any).ToArray();

                        var resultGroup = await NavigationService.DisplayActionSheet(
                            null, Resources.Common_Cancel, null, result);

                        // Choosing Cancel keeps the current group.
                        if (resultGroup != Resources.Common_Cancel)
                        {
                            DataModel.StandardGroup = resultGroup;
                        }

                        // The list is reloaded even after Cancel.
                        await DataModel.LoadSpecificationsListAsync(Model);
                    });
                }));
            }
        }

        private Command<SpecificationColumn> _sortBySpecificationsCommand;

        public Command<SpecificationColumn> SortSpecificationsCommand =>
            _sortBySpecificationsCommand ?? (_sortBySpecificationsCommand = new Command<SpecificationColumn>((sortingParameter) =>
            {
                Execute(() =>
                {
                    // Sorting is done by the data model on the list it already holds, with no
                    // reload.
                    DataModel.SortSpecifications(sortingParameter);
                });
            }));

        private Command<SelectSpecificationDataModel> _selectCurrentSpecificationsCommand;


        public Command<SelectSpecificationDataModel> SelectCurrentSpecificationsCommand
            => _selectCurrentSpecificationsCommand ?? (_selectCurrentSpecificationsCommand = new Command<SelectSpecificationDataModel>(async (selectSpecificationView) =>
            {
                await ExecuteAsync(async () => {
                    await SelectCurrentSpecificationsAsync(selectSpecificationView);
                }, false, true);
            }, (selectSpecificationView) => selectSpecificationView != null));



        private Command<MeasurementStandardFilter> _filterSpecificationCommand;
        public Command<MeasurementStandardFilter> FilterSpecificationCommand => _filterSpecificationCommand
            ?? (_filterSpecificationCommand = new Command<MeasurementStandardFilter>(async (filter) =>
            {
                await ExecuteAsync(async () => {
                    await FilterSpecificationAsync(filter);
                });
            }));

        #endregion

        #region Fields
        private SpecificationsListDataModel _dataModel;

        private SpecificationsListModel _model;

        #endregion

        #region Constructor
        public SpecificationsListViewModel()
        {
            // Both are created here, so the commands and InitializeAsync can rely on them being
            // present.
            DataModel = new SpecificationsListDataModel();
            Model = new SpecificationsListModel();
        }

        #endregion

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            var data = navigationData.GetDataOfType<SpecificationsListViewNavigationModel>();
            ServiceOrderItemId = data.ServiceOrderItemId;
            DataModel.MeasurementBatchId = data.MeasurementBatchId;
            DataModel.ServiceOrderItemId = data.ServiceOrderItemId;
            // A blank or whitespace group from navigation falls back to the localized "Any".
            DataModel.StandardGroup = data.StandardGroup.IsNullOrWhiteSpace() ? Resources.Common_Any : data.StandardGroup;
            // This default is replaced by UpdateStandardsCountersAsync before the first load.
            DataModel.CurrentMeasurementStandardFilter = MeasurementStandardFilter.All;
            CurrentMeasurementViewPage = data.MeasurementViewPage;
            SelectedBatchId = data.SelectedBatchId;

            await ExecuteAsync(async () =>
            {
                // The counters must come first because they pick the filter that the load then
                // uses.
                await UpdateStandardsCountersAsync();
                await DataModel.LoadSpecificationsListAsync(Model);
            });

            var model = new OrderItemInfoViewNavigationModel
            {
                ServiceOrderItemId = ServiceOrderItemId,
                DisplayAssetPriorityModel = data.DisplayAssetPriorityModel
            };
            // The order item info panel is built after the list load and uses the same service
            // order item id.
            OrderItemInfoViewModel = new OrderItemInfoViewModel();
            await OrderItemInfoViewModel.InitializeAsync(model);

            await base.InitializeAsync(navigationData);
        }

        private async Task RefreshSpecificationListAsync()
        {
            await DataModel.LoadSpecificationsListAsync(Model);
        }

        private async Task FilterSpecificationAsync(MeasurementStandardFilter filter)
        {

            DataModel.CurrentMeasurementStandardFilter = filter;
            await DataModel.LoadSpecificationsListAsync(Model);
        }

        private async Task UpdateStandardsCountersAsync()
        {
            StandardCountersView cnt = await Model.GetStandardsCountersAsync(DataModel.ServiceOrderItemId);

            
            DataModel.PreviouslyUsedCount = cnt.PreviouslyUsed;
            DataModel.AssetSpecificationsCount = cnt.AssetSpecifications;
            DataModel.GenericForProductTypeCount = cnt.GenericForProductType;
            DataModel.ProductSpecificationsCount = cnt.ProductSpecifications;
            // The category count is filled from the product family counter.
            DataModel.GenericForCategoryCount = cnt.ProductFamilySpecifications;

            // Priority order is previously used (which shows All), then asset, then product, then
            // generic category; when all of these are zero, AssetRelated stays. Example: 0
            // previously used, 0 asset, 3 product gives ProductRelated.
            var filterType = MeasurementStandardFilter.AssetRelated;

            if (DataModel.PreviouslyUsedCount > 0)
                filterType = MeasurementStandardFilter.All;
            else
                if (DataModel.AssetSpecificationsCount > 0)
                filterType = MeasurementStandardFilter.AssetRelated;
            else 
                if (DataModel.ProductSpecificationsCount > 0)
                filterType = MeasurementStandardFilter.ProductRelated;
            else
                if(DataModel.GenericForCategoryCount > 0)
                filterType = MeasurementStandardFilter.GenericCategory;

            DataModel.CurrentMeasurementStandardFilter = filterType;
        }



        private async Task SelectCurrentSpecificationsAsync(SelectSpecificationDataModel selectSpecificationView)
        {
            // Applies the chosen specification, identified by its type and id, to the current
            // measurement batch.
            SelectSpecificationResult result = await Model.ApplySelectedSpecificationAsync(selectSpecificationView.SpecificationType, selectSpecificationView.Id, DataModel.MeasurementBatchId);
            // A blank error is sent as it is, while a non-blank one gets the localized
            // formula-error prefix; for example "x" becomes that prefix, a colon and "x".
            MessagingCenter.Send<BaseViewModel, string>(this, MessagingEnum.StandardSelected.ToString("G"), result.Error.IsNotNullOrWhiteSpace() ? $"{Resources.OperationInpreterException_ErrorInSpecificationFormula}: {result.Error}" : result.Error);
            // The page goes back only after the message has been sent.
            await NavigationService.GoToPreviousPageAsync();
        }
    }
}
