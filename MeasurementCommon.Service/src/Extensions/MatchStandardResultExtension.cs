/*
 * Turns a failed standard-matching result into a selection-specification result that is always
 * invalid, with the message picked from how many standards matched.
 */
using Sydabex.Core.Lib.Models.Measurements;
using System;
using MeasurementCommon.Resources;

namespace MeasurementCommon.Service.Extensions
{
    /// <summary>
    /// Extension class for SelectSpecificationResult methods.
    /// </summary>
    public static class MatchStandardResultExtension
    {
        public static SelectSpecificationResult ToSelectSpecificationResult(this MatchStandardResult result)
        {
            if (result is null)
            {
                // A null result throws at once instead of yielding an invalid result.
                throw new ArgumentNullException(nameof(result));
            }

            // Any nonzero count, one included, gives the multiple-specifications message; only
            // zero gives not-found.
            if (result.CountOfMatchedStandards != 0)
            {
                return SelectSpecificationResult.CreateInvalid(Message.Measurement_ApplySpecification_MultipleSpecificationsFound);
            }

            return SelectSpecificationResult.CreateInvalid(Message.Measurement_ApplySpecification_SpecificationsNotFound);
        }
    }
}
