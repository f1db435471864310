/*
 * Turns a failed standard match into an invalid SelectSpecificationResult that carries a localized
 * message.
 */
using System;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Localization.Properties;

namespace Sydabex.Services.Extensions
{
    public static class MatchStandardResultExtension
    {
        public static SelectSpecificationResult ToSelectSpecificationResult(this MatchStandardResult result)
        {
            if (result == null)
            {
                throw new ArgumentNullException();
            }

            // Any nonzero count maps to the multiple-specifications message and zero maps to the
            // not-found message; both paths return an invalid result, and a null result throws
            // instead.
            if (result.CountOfMatchedStandards != 0)
            {
                return SelectSpecificationResult.CreateInvalid(
                    Resources.Measurement_ApplySpecification_MultipleSpecificationsFound);
            }

            return SelectSpecificationResult.CreateInvalid(
                Resources.Measurement_ApplySpecification_SpecificationsNotFound);
        }
    }
}
