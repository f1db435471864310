/*
 * Backs a popup that picks a date and a time separately and sends their combination over
 * MessagingCenter under the caller's event name, with the sender typed as BaseViewModel and a
 * DateTime argument; Close pops without sending.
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
    public sealed class SelectDateTimePopupViewModel : BaseViewModel
    {
        private SydabexCommand _saveDateCommand;
        private SydabexCommand _closePopupCommand;

        private DateTime _date { get; set; }
        private TimeSpan _time { get; set; }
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

        public TimeSpan Time
        {
            get => _time;
            set
            {
                if (value == _time)
                {
                    return;
                }

                _time = value;
                OnPropertyChanged();
            }
        }

        public SydabexCommand SaveDateCommand => _saveDateCommand ?? (_saveDateCommand = new SydabexCommand(async () =>
        {
            var composedDateTime = ComposeDateTime();
            MessagingCenter.Send<BaseViewModel, DateTime>(this, _eventName, composedDateTime);
            await NavigationService.PopPopupAsync();
        }));

        /// <summary>
        /// Takes the calendar day from Date and the clock from Time: with Time 09:15:40 the result
        /// is that day at 09:15:40, whatever time Date itself holds. Milliseconds are dropped and
        /// whole days in Time are ignored, since only Hours, Minutes and Seconds are read.
        /// </summary>
        private DateTime ComposeDateTime()
        {
            return new DateTime(Date.Year, Date.Month, Date.Day, Time.Hours, Time.Minutes, Time.Seconds);
        }

        public SydabexCommand ClosePopupCommand => _closePopupCommand ?? (_closePopupCommand = new SydabexCommand(async () => { await NavigationService.PopPopupAsync(); }));

        public override Task InitializeAsync(INavigationData navigationData)
        {
            var navigationModel = navigationData.GetDataOfType<SelectDateTimePopupViewNavigationModel>();
            Date = navigationModel.Date ?? DateTime.Now;
            // Time starts as Date's clock cut to whole seconds: a start value at 14:05:30.250
            // gives 14:05:30.
            Time = new TimeSpan(Date.Hour, Date.Minute, Date.Second);
            _eventName = navigationModel.EventName;

            return base.InitializeAsync(navigationData);
        }
    }
}
