/*
 * Backs a date-picker popup whose result goes back over MessagingCenter under an event name chosen
 * by the caller, so one popup can serve several callers. Save sends the date with the sender typed
 * as BaseViewModel and closes; Close pops without sending anything.
 */
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.NavigationServices;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Common
{
    public sealed class SelectDatePopupViewModel : BaseViewModel
    {
        private SydabexCommand _saveDateCommand;
        private SydabexCommand _closePopupCommand;

        private DateTime _date { get; set; }
        private string _eventName { get; set; }

        public DateTime Date
        {
            get => _date;
            set
            {
                if (value == _date)
                {
                    return;
                }

                _date = value;
                OnPropertyChanged();
            }
        }

        public SydabexCommand SaveDateCommand => _saveDateCommand ?? (_saveDateCommand = new SydabexCommand(async () =>
        {
            MessagingCenter.Send<BaseViewModel, DateTime>(this, _eventName, Date);
            await NavigationService.PopPopupAsync();
        }));

        public SydabexCommand ClosePopupCommand => _closePopupCommand ?? (_closePopupCommand = new SydabexCommand(async () => { await NavigationService.PopPopupAsync(); }));

        public override Task InitializeAsync(INavigationData navigationData)
        {
            var navigationModel = navigationData.GetDataOfType<SelectDatePopupViewNavigationModel>();
            // navigationData must be non-null; without a supplied date the picker starts at
            // DateTime.Now, which includes the time of day.
            Date = navigationModel.Date ?? DateTime.Now;
            _eventName = navigationModel.EventName;

            return base.InitializeAsync(navigationData);
        }
    }
}
