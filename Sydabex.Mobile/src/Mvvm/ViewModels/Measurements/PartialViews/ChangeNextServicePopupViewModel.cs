/*
 * Drives a popup where the user sets how the next service is scheduled: by picking one of the
 * listed asset service items, or by entering a custom date together with a chosen next service
 * task. InitializeAsync loads the initial data through the lazily created model and builds the
 * data model that every command reads. The selection commands mark the tapped item and clear the
 * others, and the custom-date command clears them all. UpdateAsync turns the current selection
 * into update arguments, sends them in a background task, broadcasts the result over
 * MessagingCenter and closes the popup. The date picker popup returns its date through a
 * MessagingCenter message that Subscribe listens for and UnSubscribe removes.
 */
using Sydabex.Core.Lib.Extensions;
using Sydabex.Mobile.DataViews.LabelReports;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Mobile.Mvvm.Models.Measurements;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Localization.Properties;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements.PartialViews
{
    public class ChangeNextServicePopupViewModel : BaseViewModel
    {
        #region Public Implementations

        /// <summary>
        /// After this Model is null, so neither initialization nor Update can run on this instance
        /// again.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            DataModel?.Dispose();
            Model = null;
        }

        #endregion


        #region Public Properties

        private ChangeNextServicePopupViewDataModel _dataModel;

        public ChangeNextServicePopupViewDataModel DataModel
        {
            get { return _dataModel; }
            set
            {
                // Only a different instance raises a change notification; reassigning the same
                // object is ignored.
                if (ReferenceEquals(value, _dataModel)) return;
                _dataModel = value;
                OnPropertyChanged(nameof(DataModel));
            }
        }

        #endregion


        #region Commands

        private Command<AssetServiceDataModel> _checkAssetServiceCommand;

        public Command<AssetServiceDataModel> CheckAssetServiceCommand =>
            _checkAssetServiceCommand ?? (_checkAssetServiceCommand = new Command<AssetServiceDataModel>((assetService) =>
                {
                    // The tapped item is marked selected before the one-time check. For a one-time
                    // service every other item is cleared, so only it stays selected.
                    assetService.IsSelected = true;
                    // Tapping a listed item always leaves custom-date mode.
                    DataModel.EnterCustomDateTask = false;

                    // A one-time service is recognised by comparing its segment name with the
                    // localized resource text, and it returns early without calling
                    // SetActiveNextServiceTask.
                    if (assetService.SegmentName == Resources.Common_OneTimeService)
                    {
                        foreach (var item in DataModel.AssetServiceViews.Where(item => !ReferenceEquals(item, assetService)))
                        {
                            item.IsSelected = false;
                        }
                        return;
                    }

                    DataModel.SetActiveNextServiceTask(assetService.SegmentId);

                    // Items are compared by SegmentId, not by reference, so every item sharing the
                    // tapped item's segment stays selected.
                    foreach (var item in DataModel.AssetServiceViews.Where(item => item.SegmentId != assetService.SegmentId))
                    {
                        item.IsSelected = false;
                    }
                }));

        private SydabexCommand _enterCustomDateTaskCommand;
        public SydabexCommand EnterCustomDateTaskCommand
        {
            get
            {
                return _enterCustomDateTaskCommand ?? (_enterCustomDateTaskCommand = new SydabexCommand(() =>
                {
                    // Custom-date mode clears every item, so UpdateAsync then finds no selected
                    // item and uses the chosen next service task instead.
                    DataModel.EnterCustomDateTask = true;
                    foreach (var item in DataModel.AssetServiceViews)
                    {
                        item.IsSelected = false;
                    }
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
                    await NavigationService.PopPopupAsync();
                }));
            }
        }

        private SydabexCommand _updateCommand;
        public SydabexCommand UpdateCommand
        {
            get
            {
                // Update is enabled when the date field's Validate returns true, and also when
                // DataModel or its NextServiceDate is null.
                return _updateCommand ?? (_updateCommand = new SydabexCommand(async () =>
                {
                    await ExecuteAsync(UpdateAsync);
                }, () => DataModel?.NextServiceDate?.Validate() ?? true));
            }
        }

        private SydabexCommand _updateNextServiceDateCommand;
        public SydabexCommand UpdateNextServiceDateCommand
        {
            get
            {
                // The entry's text is checked when it loses focus: Update is enabled again only for a date.
                return _updateNextServiceDateCommand ?? (_updateNextServiceDateCommand = new SydabexCommand(() => UpdateCommand.ChangeCanExecute()));
            }
        }

        private SydabexCommand _openNextServiceDatePopupCommand;
        public SydabexCommand OpenNextServiceDatePopupCommand
        {
            get
            {
                return _openNextServiceDatePopupCommand ?? (_openNextServiceDatePopupCommand = new SydabexCommand(async () =>
                {
                    // Text that does not parse as a date opens the picker with no preset date.
                    // EventName is the message name the picker sends back, which Subscribe listens
                    // on.
                    var isDate = DateTime.TryParse(DataModel.NextServiceDate.Value, out var date);

                    var model = new SelectDatePopupViewNavigationModel()
                    {
                        Date = isDate ? date : (DateTime?)null,
                        EventName = MessagingEnum.ChangeNextServiceDateUpdated.ToString("G")
                    };

                    await NavigationService.PushPopupAsync<SelectDatePopupViewModel>(model);
                }));
            }
        }

        #endregion


        #region Model

        /// <summary>
        /// The model is created on the first access to Value; Cleanup replaces the whole field with
        /// null.
        /// </summary>
        public Lazy<ChangeNextServiceModel> Model = new Lazy<ChangeNextServiceModel>(() => new ChangeNextServiceModel());

        #endregion


        #region Methods

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            var data = navigationData.GetDataOfType<ChangeNextServicePopupViewNavigationModel>();

            await ExecuteAsync(async () =>
                {

                    var result = await Model.Value.GetInitialDataViewAsync(data.AssetServiceRecordId, data.ServiceOrderItemId, data.ServiceScheduleId);
                    // The model supplies the tasks, items, record id and IsForward, while
                    // ForwardSegmentId, NextServiceDate and ServiceOrderItemId come straight from
                    // the navigation data.
                    DataModel = new ChangeNextServicePopupViewDataModel(result.NextServiceTasks, result.AssetServiceViews, result.AssetServiceRecordId, result.IsForward, data.ForwardSegmentId, data.NextServiceDate, data.ServiceOrderItemId);

                }
            );
            // Base initialization runs only after the data model has been built.
            await base.InitializeAsync(navigationData);
        }



        private async Task UpdateAsync()
        {
            // The first selected item wins; it is null when nothing is selected, as in custom-date
            // mode.
            var selectedAssetService = DataModel.AssetServiceViews.FirstOrDefault(item => item.IsSelected);
            int? selectedAssetServiceId = selectedAssetService?.SegmentId;
            var isForward = false;
            DateTime? nextServiceDate = null;

            bool isOneTimeService = selectedAssetService.IsOneTimeServiceSelected();

            // A custom date always sends forward as true and the chosen next service task id,
            // replacing any segment id. An empty text sends a null date.
            if (DataModel.EnterCustomDateTask)
            {
                // Text that does not parse leaves the date null but still sends forward as true.
                if (DateTime.TryParse(DataModel.NextServiceDate.Value, out var customDate))
                {
                    nextServiceDate = customDate;
                }
                isForward = true;

                var id = DataModel.SelectedNextServiceTask?.Value;
                selectedAssetServiceId = id;
            }
            else
            {
                // Outside custom-date mode isForward stays false; a one-time service or no
                // selection sends a null date, and the id is the item's SegmentId or null.
                if (!isOneTimeService && selectedAssetService != null)
                {
                    nextServiceDate = selectedAssetService.NextServiceDate;
                }
            }

            // Example: a regular item with SegmentId 7 sends isForward false, that item's
            // NextServiceDate and id 7.
            var result = await ExecuteInBackgroundTask(async () =>
            {
                return await Model.Value.UpdateNextService(DataModel.ServiceOrderItemId, DataModel.AssetServiceRecordId, isForward, nextServiceDate, selectedAssetServiceId);
            });

            // Listeners get the result under NextServiceUpdated before the popup is closed.
            MessagingCenter.Send<BaseViewModel, NextServiceUpdateResultView>(this, MessagingEnum.NextServiceUpdated.ToString("G"), result);
            await NavigationService.PopPopupAsync();
        }

        #endregion


        #region EventHandlers

        public override void Subscribe()
        {
            MessagingCenter.Subscribe<BaseViewModel, DateTime>(this, MessagingEnum.ChangeNextServiceDateUpdated.ToString("G"), (sender, updatedDate) =>
            {
                // The date is stored as short date text in the current culture, which is the form
                // that TryParse reads back in the picker command and in UpdateAsync.
                DataModel.NextServiceDate.Value = updatedDate.ToString("d");
                UpdateCommand.ChangeCanExecute();
            });
            base.Subscribe();
        }

        public override void UnSubscribe()
        {
            // The type arguments and message name must match Subscribe, or the handler stays
            // registered.
            MessagingCenter.Unsubscribe<BaseViewModel, DateTime>(this, MessagingEnum.ChangeNextServiceDateUpdated.ToString("G"));
            base.UnSubscribe();
        }
    }

    #endregion
}
