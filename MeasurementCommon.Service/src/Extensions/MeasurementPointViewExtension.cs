/*
 * Sorts the tolerance views of measurement point views into new and stored ones, and condenses a
 * list of point views into a SelectSpecificationResult saying whether a specification was applied
 * to none, some or all of them. Failures carry a localized message, and when percent-of-range
 * points are among the unapplied ones the message names those points.
 */
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Lib.Models.Measurements;
using System.Collections.Generic;
using System.Linq;
using MeasurementCommon.Resources;

namespace MeasurementCommon.Service.Extensions
{
    public static class MeasurementPointViewExtension
    {
        public static List<MeasurementPointToleranceView> GetMeasurementPointToleranceViewsToAdd(this IReadOnlyCollection<MeasurementPointView> views){
            if(views == null || views.Empty())
            {
                return new List<MeasurementPointToleranceView>();
            }
            // A tolerance id of zero marks a tolerance not yet stored, so these are the ones to
            // insert; the update method below takes the complement.
            return views.SelectMany(item => item.MeasurementPointToleranceViews.Where(tol => tol.MeasurementPointToleranceId == 0)).ToList();
        }

        public static List<MeasurementPointToleranceView> GetMeasurementPointToleranceViewsToUpdate(this IReadOnlyCollection<MeasurementPointView> views)
        {
            if (views == null || views.Empty())
            {
                return new List<MeasurementPointToleranceView>();
            }
            return views.SelectMany(item => item.MeasurementPointToleranceViews.Where(tol => tol.MeasurementPointToleranceId != 0)).ToList();
        }

        public static SelectSpecificationResult ToApplySpecificationResult(this List<MeasurementPointView> views, bool isForced = false)
        {
            if(views == null || !views.Any())
            {
                // With no views there is nothing to apply: the result is valid unless the apply
                // was forced, in which case it reports that the forced apply did not happen.
                return !isForced ? SelectSpecificationResult.CreateValid() : SelectSpecificationResult.CreateInvalid(Message.Measurement_ApplySpecification_ForceNotApplied);
            }
            if (views.All(item => !item.SpecificationApplied))
            {
                // Every point is unapplied here, so the percent-of-range message wins whenever any
                // such point exists.
                if (views.Any(item => item.DefinedAsPercentOfRange)) 
                {
                    List<string> asRangeNames = 
                        views
                            .Where(item => item.DefinedAsPercentOfRange)
                            .Where(item => !item.SpecificationApplied)
                            .Select(item => item.MeasurementName)
                            .ToList();
                    return SelectSpecificationResult.CreateInvalid(
                        string.Format(Message.Measurement_ApplySpecification_AsRangeNotApplied, 
                        asRangeNames.Count > 1 ? "{" + string.Join(",", asRangeNames) + "}" : asRangeNames.First()));
                }
                return SelectSpecificationResult.CreateInvalid(Message.Measurement_ApplySpecification_NotApplied);  
            }
            // Reached only when at least one point is applied, so any unapplied point means
            // partial application.
            if (views.Any(item => !item.SpecificationApplied))
            {
                if (views.Any(item => item.DefinedAsPercentOfRange && !item.SpecificationApplied))
                {
                    List<string> asRangeNames =
                        views
                            .Where(item => item.DefinedAsPercentOfRange)
                            .Where(item => !item.SpecificationApplied)
                            .Select(item => item.MeasurementName)
                            .ToList();
                    return SelectSpecificationResult.CreateInvalid(
                        string.Format(Message.Measurement_ApplySpecification_AsRangeNotApplied,
                        asRangeNames.Count > 1 ? "{" + string.Join(",", asRangeNames) + "}" : asRangeNames.First()));
                }
                // Partial application without unapplied percent-of-range points gets the generic
                // partial message.
                return SelectSpecificationResult.CreateInvalid(Message.Measurement_ApplySpecification_PartiallyApplied);
            }
            return SelectSpecificationResult.CreateValid();
        }
    }
}
