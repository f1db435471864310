/*
 * Describes one entry to append to a service order item's status history: the item, a status
 * label, its WorkStatus type, an explanation and whether the password was re-entered. The static
 * factories fix common combinations so callers need not set StatusType by hand. The two factories
 * whose names start "Create...Without" set Explanation to an empty string and IsPasswordReentered
 * to false, and the IN_PROGRESS one also empties StatusName. Create takes every field, so it can
 * build any status type the named factories do not cover.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Services.Descriptors.OrderItems
{
    public class AddServiceOrderItemStatusToHistoryDescriptor
    {
        public int ServiceOrderItemId { get; set; }
        public string StatusName { get; set; }
        public WorkStatus StatusType { get; set; }
        public string Explanation { get; set; }
        /// <summary>
        /// True when the user re-entered a password for this change; the two factories whose names
        /// contain "Without" always set false, and the rest take it from the caller.
        /// </summary>
        public bool IsPasswordReentered { get; set; }

        /// <summary>
        /// Keeps the caller's status name and type but fixes Explanation to an empty string, not
        /// null, and the password flag to false; for example, item 7 with COMPLETED yields a
        /// COMPLETED entry for item 7 with no explanation.
        /// </summary>
        public static AddServiceOrderItemStatusToHistoryDescriptor CreateWithoutStatusChangeRoles(int serviceOrderItemId, string statusName, WorkStatus statusType)
        {
            return new AddServiceOrderItemStatusToHistoryDescriptor
            {
                ServiceOrderItemId = serviceOrderItemId,
                Explanation = string.Empty,
                StatusName = statusName,
                StatusType = statusType,
                IsPasswordReentered = false
            };
        }

        /// <summary>
        /// Only the item id varies: the result is an IN_PROGRESS entry whose StatusName and
        /// Explanation are both empty strings and whose password flag is false.
        /// </summary>
        public static AddServiceOrderItemStatusToHistoryDescriptor CreateInProgressWithoutStatusChangeRolesAndStatusName(int serviceOrderItemId)
        {
            return new AddServiceOrderItemStatusToHistoryDescriptor
            {
                ServiceOrderItemId = serviceOrderItemId,
                Explanation = string.Empty,
                StatusName = string.Empty,
                StatusType = WorkStatus.IN_PROGRESS,
                IsPasswordReentered = false
            };
        }

        /// <summary>
        /// This and the next five factories share one shape: the caller supplies explanation,
        /// status name and password flag, and the method fixes StatusType, here PENDING.
        /// </summary>
        public static AddServiceOrderItemStatusToHistoryDescriptor CreatePending(int serviceOrderItemId, string explanation, string statusName, bool isPasswordReentered)
        {
            return new AddServiceOrderItemStatusToHistoryDescriptor
            {
                Explanation = explanation,
                StatusName = statusName,
                IsPasswordReentered = isPasswordReentered,
                StatusType = WorkStatus.PENDING,
                ServiceOrderItemId = serviceOrderItemId
            };
        }

        /// <summary>
        /// Same status as the parameterless IN_PROGRESS factory, but keeps the caller's
        /// explanation, name and password flag instead of blanking them.
        /// </summary>
        public static AddServiceOrderItemStatusToHistoryDescriptor CreateInProgress(int serviceOrderItemId, string explanation, string statusName, bool isPasswordReentered)
        {
            return new AddServiceOrderItemStatusToHistoryDescriptor
            {
                Explanation = explanation,
                StatusName = statusName,
                IsPasswordReentered = isPasswordReentered,
                StatusType = WorkStatus.IN_PROGRESS,
                ServiceOrderItemId = serviceOrderItemId
            };
        }

        /// <summary>
        /// Fixes StatusType to WITHDRAWN.
        /// </summary>
        public static AddServiceOrderItemStatusToHistoryDescriptor CreateWithdrawn(int serviceOrderItemId, string explanation, string statusName, bool isPasswordReentered)
        {
            return new AddServiceOrderItemStatusToHistoryDescriptor
            {
                Explanation = explanation,
                StatusName = statusName,
                IsPasswordReentered = isPasswordReentered,
                StatusType = WorkStatus.WITHDRAWN,
                ServiceOrderItemId = serviceOrderItemId
            };
        }

        /// <summary>
        /// Fixes StatusType to COMPLETED.
        /// </summary>
        public static AddServiceOrderItemStatusToHistoryDescriptor CreateCompleted(int serviceOrderItemId, string explanation, string statusName, bool isPasswordReentered)
        {
            return new AddServiceOrderItemStatusToHistoryDescriptor()
            {
                Explanation = explanation,
                StatusName = statusName,
                IsPasswordReentered = isPasswordReentered,
                StatusType = WorkStatus.COMPLETED,
                ServiceOrderItemId = serviceOrderItemId
            };
        }

        /// <summary>
        /// Fixes StatusType to DELAYED.
        /// </summary>
        public static AddServiceOrderItemStatusToHistoryDescriptor CreateDelayed(int serviceOrderItemId, string explanation, string statusName, bool isPasswordReentered)
        {
            return new AddServiceOrderItemStatusToHistoryDescriptor
            {
                Explanation = explanation,
                StatusName = statusName,
                IsPasswordReentered = isPasswordReentered,
                StatusType = WorkStatus.DELAYED,
                ServiceOrderItemId = serviceOrderItemId
            };
        }

        /// <summary>
        /// The status set here is WorkStatus.LOCKED_OUT.
        /// </summary>
        public static AddServiceOrderItemStatusToHistoryDescriptor CreateLocked(int serviceOrderItemId, string explanation, string statusName, bool isPasswordReentered)
        {
            return new AddServiceOrderItemStatusToHistoryDescriptor
            {
                Explanation = explanation,
                StatusName = statusName,
                IsPasswordReentered = isPasswordReentered,
                StatusType = WorkStatus.LOCKED_OUT,
                ServiceOrderItemId = serviceOrderItemId
            };
        }

        /// <summary>
        /// General form for any WorkStatus value; passing PENDING, for instance, gives the same
        /// result as CreatePending with the same arguments.
        /// </summary>
        public static AddServiceOrderItemStatusToHistoryDescriptor Create(int serviceOrderItemId, string explanation, string statusName, WorkStatus statusType, bool isPasswordReentered)
        {
            return new AddServiceOrderItemStatusToHistoryDescriptor
            {
                Explanation = explanation,
                StatusName = statusName,
                IsPasswordReentered = isPasswordReentered,
                StatusType = statusType,
                ServiceOrderItemId = serviceOrderItemId
            };
        }
    }
}
