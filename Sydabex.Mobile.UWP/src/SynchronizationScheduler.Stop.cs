namespace Sydabex.Mobile.UWP
{
    internal partial class SynchronizationScheduler
    {
        /// <summary>
        /// Stops the daily check and any pending run; Start schedules again from the settings.
        /// </summary>
        public void Stop()
        {
            _systemTimer?.Stop();
            _synchronizationDispatcherTimer?.Stop();
            _isScheduled = false;
        }
    }
}
