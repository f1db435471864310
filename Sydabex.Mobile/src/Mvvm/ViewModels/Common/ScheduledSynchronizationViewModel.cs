/*
 * Edits the weekly automatic synchronization schedule, a time of day plus a set of weekdays. The
 * constructor loads both from Settings, mirroring the days into seven bool properties for the
 * switches and into the _selectedDays list; SwitchIsCheckedCommand keeps the bools and the list in
 * step. Save writes a copy of the list and the time back to Settings, asks the injected
 * ISynchronizationScheduler to reschedule, broadcasts the new schedule and closes the popup.
 * Cancel closes it without writing settings or rescheduling.
 */
using Sydabex.Core.Helpers;
using Sydabex.Core.Interfaces;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.NavigationServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Common
{
    public class ScheduledSynchronizationViewModel : BaseViewModel
    {
        private readonly ISynchronizationScheduler _synchronizationScheduler;
        private bool _synchronizeOnMonday;
        private bool _synchronizeOnSunday;
        private bool _synchronizeOnTuesday;
        private bool _synchronizeOnWednesday;
        private bool _synchronizeOnThursday;
        private bool _synchronizeOnFriday;
        private bool _synchronizeOnSaturday;
        private Command<DayOfWeek> _switchIsCheckedCommand;
        private SydabexCommand _saveCommand;
        private TimeSpan _synchronizeOn;
        /// <summary>
        /// Working list of chosen days, taken from Settings.SynchronizeOnDays in the constructor
        /// and changed in place by UpdateSelectedDaysCollection; it must stay in step with the
        /// seven bool properties.
        /// </summary>
        private readonly List<DayOfWeek> _selectedDays;
        private SydabexCommand _cancelCommand;

        public ScheduledSynchronizationViewModel(ISynchronizationScheduler synchronizationScheduler)
        {
            _synchronizationScheduler = synchronizationScheduler;

            // The stored list is enumerated below without a null check, so
            // Settings.SynchronizeOnDays has to return a list.
            _selectedDays = Settings.SynchronizeOnDays;
            // With no stored time the schedule defaults to a zero TimeSpan, that is midnight.
            SynchronizeOn = Settings.SynchronizeOnTime ?? new TimeSpan();

            // For example, stored days [Monday, Friday] turn on only SynchronizeOnMonday and
            // SynchronizeOnFriday; the others keep their default false. Values outside Sunday to
            // Saturday match no case.
            foreach (var selectedDay in _selectedDays)
            {
                switch (selectedDay)
                {
                    case DayOfWeek.Sunday:
                        SynchronizeOnSunday = true;
                        break;
                    case DayOfWeek.Monday:
                        SynchronizeOnMonday = true;
                        break;
                    case DayOfWeek.Tuesday:
                        SynchronizeOnTuesday = true;
                        break;
                    case DayOfWeek.Wednesday:
                        SynchronizeOnWednesday = true;
                        break;
                    case DayOfWeek.Thursday:
                        SynchronizeOnThursday = true;
                        break;
                    case DayOfWeek.Friday:
                        SynchronizeOnFriday = true;
                        break;
                    case DayOfWeek.Saturday:
                        SynchronizeOnSaturday = true;
                        break;
                }
            }
        }

        public TimeSpan SynchronizeOn
        {
            get => _synchronizeOn;
            set
            {
                if (value == _synchronizeOn)
                {
                    return;
                }

                _synchronizeOn = value;
                OnPropertyChanged();
            }
        }

        public bool SynchronizeOnSunday
        {
            get => _synchronizeOnSunday;
            set
            {
                if (value == _synchronizeOnSunday)
                {
                    return;
                }

                _synchronizeOnSunday = value;
                OnPropertyChanged();
            }
        }

        public bool SynchronizeOnMonday
        {
            get => _synchronizeOnMonday;
            set
            {
                if (value == _synchronizeOnMonday)
                {
                    return;
                }

                _synchronizeOnMonday = value;
                OnPropertyChanged();
            }
        }

        public bool SynchronizeOnTuesday
        {
            get => _synchronizeOnTuesday;
            set
            {
                if (value == _synchronizeOnTuesday)
                {
                    return;
                }

                _synchronizeOnTuesday = value;
                OnPropertyChanged();
            }
        }

        public bool SynchronizeOnWednesday
        {
            get => _synchronizeOnWednesday;
            set
            {
                if (value == _synchronizeOnWednesday)
                {
                    return;
                }

                _synchronizeOnWednesday = value;
                OnPropertyChanged();
            }
        }

        public bool SynchronizeOnThursday
        {
            get => _synchronizeOnThursday;
            set
            {
                if (value == _synchronizeOnThursday)
                {
                    return;
                }

                _synchronizeOnThursday = value;
                OnPropertyChanged();
            }
        }

        public bool SynchronizeOnFriday
        {
            get => _synchronizeOnFriday;
            set
            {
                if (value == _synchronizeOnFriday)
                {
                    return;
                }

                _synchronizeOnFriday = value;
                OnPropertyChanged();
            }
        }

        public bool SynchronizeOnSaturday
        {
            get => _synchronizeOnSaturday;
            set
            {
                if (value == _synchronizeOnSaturday)
                {
                    return;
                }

                _synchronizeOnSaturday = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Bound with the weekday as its parameter; unlike Save and Cancel it does not run through
        /// ExecuteAsync.
        /// </summary>
        public Command<DayOfWeek> SwitchIsCheckedCommand => _switchIsCheckedCommand ?? (_switchIsCheckedCommand = new Command<DayOfWeek>(SwitchIsChecked));

        public SydabexCommand SaveCommand => _saveCommand ?? (_saveCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(Save);
        }));

        public SydabexCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(CancelAsync);
        }));

        /// <summary>
        /// Flips the switch first and passes its new value on: with Monday on, a tap sets
        /// SynchronizeOnMonday false and removes Monday from the list, and a second tap sets it
        /// true and adds Monday back. A day value with no case changes nothing.
        /// </summary>
        private void SwitchIsChecked(DayOfWeek selectedDay)
        {
            switch (selectedDay)
            {
                case DayOfWeek.Sunday:
                    SynchronizeOnSunday = !SynchronizeOnSunday;
                    UpdateSelectedDaysCollection(SynchronizeOnSunday, selectedDay);
                    break;
                case DayOfWeek.Monday:
                    SynchronizeOnMonday = !SynchronizeOnMonday;
                    UpdateSelectedDaysCollection(SynchronizeOnMonday, selectedDay);
                    break;
                case DayOfWeek.Tuesday:
                    SynchronizeOnTuesday = !SynchronizeOnTuesday;
                    UpdateSelectedDaysCollection(SynchronizeOnTuesday, selectedDay);
                    break;
                case DayOfWeek.Wednesday:
                    SynchronizeOnWednesday = !SynchronizeOnWednesday;
                    UpdateSelectedDaysCollection(SynchronizeOnWednesday, selectedDay);
                    break;
                case DayOfWeek.Thursday:
                    SynchronizeOnThursday = !SynchronizeOnThursday;
                    UpdateSelectedDaysCollection(SynchronizeOnThursday, selectedDay);
                    break;
                case DayOfWeek.Friday:
                    SynchronizeOnFriday = !SynchronizeOnFriday;
                    UpdateSelectedDaysCollection(SynchronizeOnFriday, selectedDay);
                    break;
                case DayOfWeek.Saturday:
                    SynchronizeOnSaturday = !SynchronizeOnSaturday;
                    UpdateSelectedDaysCollection(SynchronizeOnSaturday, selectedDay);
                    break;
            }
        }

        /// <summary>
        /// Add does not check for an existing entry and Remove drops only the first match, so a day
        /// listed twice would need two removals.
        /// </summary>
        private void UpdateSelectedDaysCollection(bool enableSynchronization, DayOfWeek dayOfWeek)
        {
            if (enableSynchronization)
            {
                _selectedDays.Add(dayOfWeek);
            }
            else
            {
                _selectedDays.Remove(dayOfWeek);
            }
        }

        private async Task Save()
        {
            // A copy is stored, so later edits to _selectedDays do not reach the saved value
            // through a shared reference.
            Settings.SynchronizeOnDays = _selectedDays.ToList();
            Settings.SynchronizeOnTime = SynchronizeOn;

            // The scheduler receives the working list itself, not the stored copy.
            _synchronizationScheduler.ReScheduleSynchronization(SynchronizeOn, _selectedDays);

            // Subscribers must register with BaseViewModel as sender and a (List<DayOfWeek>,
            // TimeSpan) tuple as argument under the enum's name; the list in the tuple is again
            // the working list.
            MessagingCenter.Send<BaseViewModel, (List<DayOfWeek>, TimeSpan)>(this, MessagingEnum.SynchronizationScheduleUpdated.ToString("G"), (_selectedDays, SynchronizeOn));

            await NavigationService.PopPopupAsync();
        }

        /// <summary>
        /// Only closes the popup: switches toggled before cancelling are already in _selectedDays,
        /// but nothing is written to Settings or passed to the scheduler.
        /// </summary>
        private async Task CancelAsync()
        {
            await NavigationService.PopPopupAsync();
        }
    }
}
