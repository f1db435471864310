/*
 * Event data for sync progress: the message is fixed at construction, while ProgressPosition is
 * optional, null by default and stays settable.
 */
using System;

namespace Sydabex.Mobile.Synchronization.Services.Events
{
    public sealed class SyncEventArgs : EventArgs
    {
        public SyncEventArgs(string message, int? progressPosition = null)
        {
            Message = message;
            ProgressPosition = progressPosition;
        }

        public int? ProgressPosition { get; set; }
        public string Message { get; }
    }
}
