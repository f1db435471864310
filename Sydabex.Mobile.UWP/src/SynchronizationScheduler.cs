/*
 * Schedules a background synchronization popup for a time of day on selected weekdays, using two
 * DispatcherTimers. Start loads the time and days from Settings, while ReScheduleSynchronization
 * takes them from the caller. Both then check whether a run is close enough to arm a one-shot
 * synchronization timer, and set up a daily timer that repeats that check. When the
 * synchronization timer fires, it opens the sync popup and stops itself, or restarts the whole
 * scheduler if a synchronization is already running. The _isScheduled flag stops a second timer
 * from being armed while one is pending.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.Helpers;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Utils;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels;
using Sydabex.Mobile.NavigationServices;
using Windows.UI.Xaml;

namespace Sydabex.Mobile.UWP
{
    internal partial class SynchronizationScheduler : ISynchronizationScheduler
    {
        private readonly INavigationService _navigationService;
        private DispatcherTimer _systemTimer;
        private DispatcherTimer _synchronizationDispatcherTimer;
        private TimeSpan? _scheduledOn;

        /// <summary>
        /// True while the synchronization timer is armed. ScheduleSynchronizationAsync sets it, and
        /// StopSynchronizationDispatcher and ReScheduleSynchronization clear it.
        /// </summary>
        private bool _isScheduled;

        private ImmutableList<DayOfWeek> _synchronizationDays = ImmutableList.Create<DayOfWeek>();

        public SynchronizationScheduler(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public void Start()
        {
            InitializeSchedule();
            CheckScheduledSynchronization();
            InitializeSystemDispatcherTimer();
        }

        public void ReScheduleSynchronization(TimeSpan newSynchronizationTime, ICollection<DayOfWeek> newSynchronizationDays)
        {
            // Clearing the flag first lets the check below arm a timer for the new time even if
            // the old one was still pending.
            _isScheduled = false;

            _scheduledOn = newSynchronizationTime;

            // Stopping the old timer keeps it from firing at the previous time.
            _synchronizationDispatcherTimer?.Stop();

            _synchronizationDays = ImmutableList.Create(newSynchronizationDays.ToArray());

            CheckScheduledSynchronization();
            InitializeSystemDispatcherTimer();
        }

        private void InitializeSystemDispatcherTimer()
        {
            // Without a scheduled time there is nothing to recheck, so no daily timer is made.
            if(_scheduledOn == null)
                return;

            _systemTimer = new DispatcherTimer();
            _systemTimer.Tick += SystemTimerOnTick;
            _systemTimer.Interval = TimeSpan.FromDays(1);
            _systemTimer.Start();
        }

        private void RestartScheduler()
        {
            Stop();
            Start();
        }

        private void InitializeSchedule()
        {
            _scheduledOn = Settings.SynchronizeOnTime;
            _synchronizationDays = ImmutableList.Create(Settings.SynchronizeOnDays.ToArray());
        }

        private void ScheduleSynchronizationAsync(TimeSpan timeInterval)
        {
            _synchronizationDispatcherTimer = new DispatcherTimer();
            // A DispatcherTimer repeats at its interval, so StartSynchronizationProcess stops it
            // after the popup to make it one-shot.
            _synchronizationDispatcherTimer.Tick += async (sender, data) => await StartSynchronizationProcess();
            _synchronizationDispatcherTimer.Interval = timeInterval;
            _synchronizationDispatcherTimer.Start();
            _isScheduled = true;
        }

        private async Task StartSynchronizationProcess()
        {
            if (Settings.IsSynchronizationProcessing)
            {
                // A synchronization is already running, so the schedule is rebuilt from Settings
                // through Stop and Start instead of opening a second popup.
                RestartScheduler();
                return;
            } 

            var navigationModel = new SyncServiceOrderViewNavigationModel()
            {
                ExecutedFromBackground = true
            };

            await _navigationService.PushPopupAsync<SyncServiceOrderViewModel>(navigationModel);

            // This runs only after the popup call completes, so the timer stays armed while the
            // popup is awaited.
            StopSynchronizationDispatcher();
        }

        private void CheckScheduledSynchronization()
        {
            if (!_scheduledOn.HasValue)
            {
                return;
            }

            var isSynchronizationAppropriate = IsTimeDifferenceApplicableForSchedulling();

            if (_isScheduled || !isSynchronizationAppropriate)
            {
                return;
            }

            // The run is due on the next sync date the order list shows, at the scheduled time.
            var nextSynchronizationDate = SchedulerUtil.GetNextSynchronizationDate(_synchronizationDays.ToList(), _scheduledOn.Value, DateTime.Now.DayOfWeek);

            // The interval runs from now until the scheduled time on the returned date. For
            // example, if that date is today, the time is 22:00 and it is now 21:00, the timer
            // fires in one hour.
            ScheduleSynchronizationAsync(nextSynchronizationDate.Date + _scheduledOn.Value - DateTime.Now);
        }

        private bool IsTimeDifferenceApplicableForSchedulling()
        {
            if (!_scheduledOn.HasValue)
            {
                return false;
            }

            var isMoreThanDay = IsMoreThanDayTimeDifference();

            if (isMoreThanDay)
            {
                return false;
            }

            var isMoreThanSevenDay = IsMoreThanWeekDayDifference();

            return !isMoreThanSevenDay;
        }

        /// <summary>
        /// Compares the scheduled time with the current time of day and reports whether they are
        /// more than 24 hours apart.
        /// </summary>
        private bool IsMoreThanDayTimeDifference()
        {
            var currentTime = GetCurrentTime();
            
            return Math.Abs((_scheduledOn.Value - currentTime).TotalMilliseconds) > TimeSpan.FromHours(24).TotalMilliseconds;
        }

        private bool IsMoreThanWeekDayDifference()
        {
            var currentDayOfWeek = DateTime.Now.DayOfWeek;

            // Sunday is 0 and Saturday is 6 in DayOfWeek, so the "tomorrow" test below (6 + 1 ==
            // 7) can never match Sunday. This branch covers that wrap.
            if (currentDayOfWeek == DayOfWeek.Saturday)
            {
                var containsSunday = _synchronizationDays.Contains(DayOfWeek.Sunday);
                if (containsSunday)
                {
                    return false;
                }
            }

            foreach (var dayOfWeek in _synchronizationDays.Sort())
            {
                // A day qualifies if it is today or tomorrow; the daily check comes back for the
                // others.
                var contains = currentDayOfWeek == dayOfWeek || (int) currentDayOfWeek + 1 == (int) dayOfWeek;

                if (contains)
                {
                    return false;
                }
            }

            // None of the days is today or tomorrow, so no timer is armed yet.
            return true;
        }

        private void StopSynchronizationDispatcher()
        {
            _synchronizationDispatcherTimer.Stop();
            _isScheduled = false;
        }

        private void SystemTimerOnTick(object sender, object argument)
        {
            CheckScheduledSynchronization();
        }

        private TimeSpan GetCurrentTime()
        {
            // Seconds are kept and milliseconds dropped. For example, 14:05:30.750 becomes
            // 14:05:30.
            var currentTime = DateTime.Now.TimeOfDay;
            return new TimeSpan(currentTime.Hours, currentTime.Minutes, currentTime.Seconds);
        }
    }
}
