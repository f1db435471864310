/*
 * Shows one measurement field in a popup and lets the user revert it to its original value.
 * InitializeAsync takes the field model from the navigation data. The revert command restores the
 * value in memory, saves it through the measurement init service and then closes the popup. Cancel
 * closes the popup without changing anything.
 */
using GalaSoft.MvvmLight.Command;
using Sydabex.Core.DependencyInjection;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.Measurements.Interfaces;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements
{
    public sealed class CustomFieldHistoryPopupViewModel : BaseViewModel
    {
        private MeasurementFieldModel _model;

        private SydabexCommand _cancelCommand;
        private SydabexCommand _revertToOriginalValueCommand;

        public MeasurementFieldModel Model
        {
            get => _model;
            set
            {
                // Unlike the other setters, this one has no equality check, so assigning the same
                // model still raises a change notification.
                _model = value;
                OnPropertyChanged(nameof(Model));
            }
        }

        public SydabexCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new SydabexCommand(async () => await ExecuteAsync(async () =>
        {
            await NavigationService.PopPopupAsync(true, null);
        }, false, false)));

        public SydabexCommand RevertToOriginalValueCommand => _revertToOriginalValueCommand ?? (_revertToOriginalValueCommand = new SydabexCommand(async () => await ExecuteAsync(async () =>
        {
            // Reverting is awaited before the pop. If the save throws, the exception leaves the
            // lambda and the popup stays open.
            await RevertToOriginalValueAsync();
            await NavigationService.PopPopupAsync(true, null);
        }, false, false)));

        public override Task InitializeAsync(INavigationData navigationData)
        {
            var navModel = navigationData.GetDataOfType<СustomFieldHistoryPopupViewNavigationModel>();
            Model = navModel.Model;
            return base.InitializeAsync(navigationData);
        }

        private async Task RevertToOriginalValueAsync()
        {
            // The in-memory model is reset before the awaited save. A failing save therefore
            // leaves Model showing the original value with IsValueChanged false, while the stored
            // value stays unchanged.
            Model.Value = Model.OriginalValue;
            Model.IsValueChanged = false;
            // The service is resolved on each revert rather than injected, so it must be
            // registered with DependencyResolver before this runs.
            var initService = DependencyResolver.Resolve<IMeasurementInitService>();
            await  initService.UpdateMeasurementFieldValueAsync(Model.MeasurementFieldId, Model.OriginalValue);
        }
    }
}
