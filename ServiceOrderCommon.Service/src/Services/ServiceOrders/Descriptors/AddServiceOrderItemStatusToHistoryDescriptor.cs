/*
 * Carries the data for one status entry in a service order item's history, with named factory
 * methods that fix the WorkStatus for common cases.
 */
using Sydabex.Core.Lib.Enums;

namespace ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors
{
    public class AddServiceOrderItemStatusToHistoryDescriptor
    {
        public int ServiceOrderItemId { get; set; }
        public string StatusName { get; set; }
        public WorkStatus StatusType { get; set; }
        public string Explanation { get; set; }
        public bool IsPasswordReentered { get; set; }

        /// <summary>
        /// Fixes Explanation to an empty string and IsPasswordReentered to false, so callers supply
        /// only the item, status name and status type.
        /// </summary>
        public static AddServiceOrderItemStatusToHistoryDescriptor CreateWithoutStatusChangeRoles(
            int serviceOrderItemId, string statusName, WorkStatus statusType)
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
        /// Like CreateWithoutStatusChangeRoles, but also fixes StatusName to an empty string and
        /// StatusType to InProgress, so only the item id varies.
        /// </summary>
        public static AddServiceOrderItemStatusToHistoryDescriptor
            CreateInProgressWithoutStatusChangeRolesAndStatusName(int serviceOrderItemId)
        {
            return new AddServiceOrderItemStatusToHistoryDescriptor
            {
                ServiceOrderItemId = serviceOrderItemId,
                Explanation = string.Empty,
                StatusName = string.Empty,
                StatusType = WorkStatus.InProgress,
                IsPasswordReentered = false
            };
        }

        /// <summary>
        /// Explanation and StatusName are copied as given, so they may be null here, unlike the
        /// empty strings set by the two factories above.
        /// </summary>
        public static AddServiceOrderItemStatusToHistoryDescriptor CreateInProgress(int serviceOrderItemId,
            string explanation, string statusName, bool isPasswordReentered)
        {
            return new AddServiceOrderItemStatusToHistoryDescriptor
            {
                Explanation = explanation,
                StatusName = statusName,
                IsPasswordReentered = isPasswordReentered,
                StatusType = WorkStatus.InProgress,
                ServiceOrderItemId = serviceOrderItemId
            };
        }

        /// <summary>
        /// Same shape as CreateInProgress, but with StatusType set to Withdrawn.
        /// </summary>
        public static AddServiceOrderItemStatusToHistoryDescriptor CreateWithdrawn(int serviceOrderItemId,
            string explanation,
            string statusName, bool isPasswordReentered)
        {
            return new AddServiceOrderItemStatusToHistoryDescriptor
            {
                Explanation = explanation,
                StatusName = statusName,
                IsPasswordReentered = isPasswordReentered,
                StatusType = WorkStatus.Withdrawn,
                ServiceOrderItemId = serviceOrderItemId
            };
        }

        /// <summary>
        /// Same shape as CreateInProgress, but with StatusType set to Completed.
        /// </summary>
        public static AddServiceOrderItemStatusToHistoryDescriptor CreateCompleted(int serviceOrderItemId,
            string explanation,
            string statusName, bool isPasswordReentered)
        {
            return new AddServiceOrderItemStatusToHistoryDescriptor
            {
                Explanation = explanation,
                StatusName = statusName,
                IsPasswordReentered = isPasswordReentered,
                StatusType = WorkStatus.Completed,
                ServiceOrderItemId = serviceOrderItemId
            };
        }

        /// <summary>
        /// Same shape as CreateInProgress, but with StatusType set to Delayed.
        /// </summary>
        public static AddServiceOrderItemStatusToHistoryDescriptor CreateDelayed(int serviceOrderItemId,
            string explanation, string statusName, bool isPasswordReentered)
        {
            return new AddServiceOrderItemStatusToHistoryDescriptor
            {
                Explanation = explanation,
                StatusName = statusName,
                IsPasswordReentered = isPasswordReentered,
                StatusType = WorkStatus.Delayed,
                ServiceOrderItemId = serviceOrderItemId
            };
        }

        /// <summary>
        /// Same shape as CreateInProgress, but with StatusType set to Locked.
        /// </summary>
        public static AddServiceOrderItemStatusToHistoryDescriptor CreateLocked(int serviceOrderItemId,
            string explanation,
            string statusName, bool isPasswordReentered)
        {
            return new AddServiceOrderItemStatusToHistoryDescriptor
            {
                Explanation = explanation,
                StatusName = statusName,
                IsPasswordReentered = isPasswordReentered,
                StatusType = WorkStatus.Locked,
                ServiceOrderItemId = serviceOrderItemId
            };
        }

        /// <summary>
        /// General form of the factories above, with the status type passed in. For example,
        /// Create(id, e, n, WorkStatus.Completed, p) gives the same values as CreateCompleted(id,
        /// e, n, p).
        /// </summary>
        public static AddServiceOrderItemStatusToHistoryDescriptor Create(int serviceOrderItemId, string explanation, string statusName,
            WorkStatus statusType, bool isPasswordReentered)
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
