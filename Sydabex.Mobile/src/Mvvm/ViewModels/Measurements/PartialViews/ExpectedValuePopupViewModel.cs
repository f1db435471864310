/*
 * Drives a popup for editing a measurement point's expected value. InitializeAsync replaces the
 * default data model with one built from the navigation payload, and the view binds to DataModel.
 * SaveCommand writes the point's test and base values through ExpectedValuePopupModel, broadcasts
 * the point id on the ExpectedValueUpdated message, then closes the popup. CloseCommand only
 * closes it, and Cleanup drops the data model.
 */
using GalaSoft.MvvmLight.Command;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Mobile.Mvvm.Models.Measurements.PartialViews;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using SimpleInjector;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements.PartialViews
{
    internal class ExpectedValuePopupViewModel : BaseViewModel
    {
        private ExpectedValuePopupDataModel _dataModel;
        private SydabexCommand _closeCommand;
        private SydabexCommand _saveCommand;

        public override void Cleanup()
        {
            base.Cleanup();
            DataModel = null;
        }

        public ExpectedValuePopupDataModel DataModel
        {
            get => _dataModel;
            set
            {
                // Reference comparison, so assigning the same instance raises no change
                // notification.
                if (value == _dataModel) return;

                _dataModel = value;
                OnPropertyChanged();
            }
        }

        public ExpectedValuePopupViewModel()
        {
            // Gives bindings a non-null, empty model to read before InitializeAsync supplies the
            // real one.
            DataModel = new ExpectedValuePopupDataModel();
        }

        public override Task InitializeAsync(INavigationData navigationData)
        {
            var comparisonData = navigationData.GetDataOfType<ExpectedValuePopupNavigationModel>();

            // UseBaseValue and Uom are stored for the view, but the save further down passes only
            // the id, test value and base value.
            DataModel = new ExpectedValuePopupDataModel(
                comparisonData.MeasurementPointId,
                comparisonData.TestValue,
                comparisonData.BaseValue,
                comparisonData.UseBaseValue,
                comparisonData.Uom);

            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Both commands are built on first read and cached in their fields, so the view always
        /// binds to the same instance.
        /// </summary>
        public SydabexCommand CloseCommand =>
            _closeCommand ?? (_closeCommand = new SydabexCommand(async () =>
            {
                await ExecuteAsync(NavigationService.PopPopupAsync());
            }));

        public SydabexCommand SaveCommand =>
            _saveCommand ?? (_saveCommand = new SydabexCommand(async () =>
            {
                await ExecuteAsync(SaveExpectedValueAsync, showShadowAnimation: true);
            }));

        private async Task SaveExpectedValueAsync()
        {
            await ExpectedValuePopupModel.UpdateExpectedValueAsync(
                DataModel.MeasurementPointId,
                DataModel.TestValue,
                DataModel.BaseValue);

            // The message name is the enum member's name ("G" format), and subscribers must also
            // register with BaseViewModel as sender and int as argument to receive it. If the
            // update above throws, neither this send nor the pop below runs.
            MessagingCenter.Send<BaseViewModel, int>(
                this,
                MessagingEnum.ExpectedValueUpdated.ToString("G"),
                DataModel.MeasurementPointId);

            await NavigationService.PopPopupAsync();
        }
    }
}
