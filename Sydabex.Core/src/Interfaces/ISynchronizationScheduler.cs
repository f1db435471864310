/*
 * Declares a scheduler that can be started, stopped, and rescheduled with a new TimeSpan and a new
 * set of weekdays.
 */
using System;
using System.Collections.Generic;

namespace Sydabex.Core.Interfaces
{
    public interface ISynchronizationScheduler
    {

        void Start();
        void Stop();
        void ReScheduleSynchronization(TimeSpan newSynchronizationTime,
            ICollection<DayOfWeek> newSynchronizationDays);

    }
}
