/*
 * Backs a popup menu for a single measurement point. The point's view model arrives through the
 * navigation data and is exposed for binding. Each menu item binds to ExecutePopupCommand and
 * passes a SydabexCommand as the parameter, which is run on the main thread before the popup
 * closes.
 */
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using SimpleInjector;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements.PartialViews
{
    public class MeasurementPointMenuViewModel : BaseViewModel
    {
        private MeasurementPointViewModel _measurementPointViewModel;

        public MeasurementPointViewModel MeasurementPointViewModel
        {
            get => _measurementPointViewModel;
            set
            {
                if(value == _measurementPointViewModel)
                    return;

                _measurementPointViewModel = value;
                OnPropertyChanged();
            }
        }

        public override Task InitializeAsync(INavigationData navigationData)
        {
            var model = navigationData.GetDataOfType<MeasurementPointMenuViewNavigationModel>();
            MeasurementPointViewModel = model.MeasurementPointViewModel;
            return base.InitializeAsync(navigationData);
        }

        public Command<SydabexCommand> ExecutePopupCommand => new Command<SydabexCommand>(async (command) =>
        {
            // BeginInvokeOnMainThread only queues the call and returns, so the popup is popped
            // without waiting for the command to finish. The command is executed with a null
            // parameter.
            await Task.Run(() => Device.BeginInvokeOnMainThread(() => command.Execute(null)));
            await NavigationService.PopPopupAsync();
        });

        public override void Cleanup()
        {
            base.Cleanup();

            // Releases the point view model reference after the base cleanup.
            MeasurementPointViewModel = null;
        }
    }
}
