/*
 * Ten distinct work states, 0 to 9, most with aliases that share the number. Comparing with
 * Cancelled is the same as comparing with Withdrawn, and a switch cannot list both as case labels.
 */
namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Work state of an order item; the synonyms name the same state.
    /// </summary>
    public enum WorkStatus
    {
        Pending = 0,
        NotStarted = Pending,
        Open = Pending,
        PendingService = Pending,
        PENDING = Pending,
        InProgress = 1,
        Started = InProgress,
        InProcess = InProgress,
        Issued = InProgress,
        /// <summary>
        /// OnHold is 1, so once stored it reads back the same as InProgress.
        /// </summary>
        OnHold = InProgress,
        IN_PROGRESS = InProgress,
        Completed = 2,
        COMPLETED = Completed,
        Delayed = 3,
        DELAYED = Delayed,
        Withdrawn = 4,
        WITHDRAWN = Withdrawn,
        Cancelled = Withdrawn,
        DoNotComplete = Withdrawn,
        ItemNotPerformed = Withdrawn,
        Locked = 5,
        LOCKED_OUT = Locked,
        Lock = Locked,
        CheckInComplete = Locked,
        Conflict = Locked,
        New = 6,
        ToDo = New,
        ItemCriado = New,
        Deleted = 7,
        WaitingOnResults = 8,
        Unknown = 9
    }
}
