/*
 * Builds localized acclimation-requirement messages from AcclimationRequirementsView items by
 * filling one resource template with the set name, acclimation time, received time and remaining
 * time. One overload joins the lines for a list of views; the other returns a list for a single
 * view.
 */
using Sydabex.Core.Lib.Models.Measurements;
using System.Collections.Generic;

namespace Sydabex.Mobile.Helpers
{
    public class AcclimationRequirementsHelper
    {
        /// <summary>
        /// Each eligible view adds one formatted line and a newline, so the result ends with a
        /// newline, or is empty when no view qualifies.
        /// </summary>
        public static string CreateAcclimationRequirementMessage(List<AcclimationRequirementsView> views)
        {
            string message = string.Empty;
            foreach (var item in views)
            {
                // Views without a remaining time produce no line.
                if (item == null || !item.RemainingTime.HasValue)
                    continue;

                var messageStr = Localization.Properties.Resources.MeasurementForm_AcclimationRequirements;
                if (messageStr != null)
                {
                    // The received date uses the short time pattern "t"; a null date gives a null
                    // argument, which string.Format renders as empty.
                    message += string.Format(messageStr, item.MeasurementSetName, item.AcclimationTime, item.RecivedDate?.ToString("t"), item.RemainingTime);
                    message += System.Environment.NewLine;
                }
            }

            return message;
        }

        /// <summary>
        /// Returns an empty list or exactly one message; a null view, a missing remaining time or a
        /// missing template all give an empty list.
        /// </summary>
        public static List<string> CreateAcclimationRequirementMessage(AcclimationRequirementsView acclimationView)
        {
            List<string> messageList = new List<string>();
            if (acclimationView != null)
            {
                if (acclimationView.RemainingTime.HasValue)
                {
                    var messageStr = Localization.Properties.Resources.MeasurementForm_AcclimationRequirements;
                    if (messageStr != null)
                    {
                        messageList.Add(string.Format(messageStr, acclimationView.MeasurementSetName, acclimationView.AcclimationTime, acclimationView.RecivedDate?.ToString("t"), acclimationView.RemainingTime));
                    }
                }
            }
            return messageList;
        }
    }
}
