/*
 * Lets the user choose which parts of an as-found record to copy (data, specifications, custom
 * fields), then broadcasts that choice and closes the popup. InitializeAsync builds a fresh data
 * model holding the service order item id from the navigation data. The three switch commands each
 * flip one flag on that model. The confirm command packs the flags into a CloneAsFoundModel, sends
 * it through MessagingCenter and then pops the popup, while cancel pops without sending anything.
 * Every command is created on first access and cached in its backing field.
 */
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Mobile.Mvvm.Models.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements
{
    internal class CopyFromAsFoundPopupViewModel : BaseViewModel
    {
        private SydabexCommand _dialogConfirmCommand;
        private SydabexCommand _dataIsCheckedSwitchCommand;
        private SydabexCommand _specificationsIsCheckedSwitchCommand;
        private SydabexCommand _customFieldsIsCheckedSwitchCommand;
        private SydabexCommand _dialogCancelCommand;

        private CopyFromAsFoundPopupDataModel _dataModel;

        public override void Cleanup()
        {
            base.Cleanup();
            // Clearing the model drops the reference on teardown. Every command below reads
            // DataModel, so none of them should run after Cleanup.
            DataModel = null;
        }

        public CopyFromAsFoundPopupDataModel DataModel
        {
            get => _dataModel;
            set
            {
                // Casting to object forces a reference comparison. Re-assigning the same instance
                // raises no change notification, and any == overload on the data model is
                // bypassed.
                if ((object)value == (object)_dataModel) return;
                _dataModel = value;
                OnPropertyChanged(nameof(DataModel));
            }
        }

        #region Commands

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            // Only the service order item id is taken from the navigation data. All three copy
            // flags start at whatever CopyFromAsFoundPopupDataModel defaults them to.
            var navigationModel = navigationData.GetDataOfType<CopyFromAsFoundPopupNavigationModel>();
            DataModel = new CopyFromAsFoundPopupDataModel()
            {
                ServiceOrderItemId = navigationModel.ServiceOrderItemId
            };
            // The base initialization runs after DataModel is set, so the popup's bindings already
            // have a model to read.
            await base.InitializeAsync(navigationData);
        }

        public SydabexCommand DialogCancelCommand => _dialogCancelCommand ?? (_dialogCancelCommand = new SydabexCommand(async () => await ExecuteAsync(async () =>
        {
            await NavigationService.PopPopupAsync(true, null);
        }, false, false)));


        public SydabexCommand DialogConfirmCommand => _dialogConfirmCommand ?? (_dialogConfirmCommand = new SydabexCommand(async () => await ExecuteAsync(async () =>
        {
            var descriptor = new CloneAsFoundModel()
            {
                CopyCustomFields = DataModel.IsCopyCustomFieldsSelected,
                CopyData = DataModel.IsCopyDataSelected,
                CopySpecifications = DataModel.IsCopySpecificationSelected
            };
            // The message is sent with BaseViewModel as sender type and the enum's name as key, so
            // a subscriber must register with exactly that pair to receive the descriptor. It is
            // sent before the popup is popped.
            InvokeOnMainThread(() => { MessagingCenter.Send<BaseViewModel, CloneAsFoundModel>(this, MessagingEnum.CopyFromAsFoundConfirmed.ToString("G"), descriptor); });

            //close popup
            await NavigationService.PopPopupAsync(true, null);
        }, false, false)));

        public SydabexCommand DataIsCheckedSwitchCommand => _dataIsCheckedSwitchCommand ?? (_dataIsCheckedSwitchCommand = new SydabexCommand(() =>
        {
            // Each switch command just inverts one flag. A tap on a switch therefore toggles it no
            // matter what its current state is.
            DataModel.IsCopyDataSelected = !DataModel.IsCopyDataSelected;
        }));


        public SydabexCommand SpecificationsIsCheckedSwitchCommand => _specificationsIsCheckedSwitchCommand ?? (_specificationsIsCheckedSwitchCommand = new SydabexCommand(() =>
          {
              DataModel.IsCopySpecificationSelected = !DataModel.IsCopySpecificationSelected;
          }));

        public SydabexCommand CustomFieldsIsCheckedSwitchCommand => _customFieldsIsCheckedSwitchCommand ?? (_customFieldsIsCheckedSwitchCommand = new SydabexCommand(() =>
           {
               DataModel.IsCopyCustomFieldsSelected = !DataModel.IsCopyCustomFieldsSelected;
           }));

        #endregion
    }
}
