/*
 * Turns previously used specification views into selectable list entries, one for each view,
 * keeping the input order. Each entry is marked as a saved specification with force and fit
 * applied, and gets a source line naming the order and, where it applies, the batch stage.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using MeasurementCommon.Storage.Repositories.Measurements.Views;

namespace MeasurementCommon.Service.Extensions
{
    public static class StandardExtension
    {
        /// <summary>
        /// Enumerates views once, and the result is a new list. Id is taken from the batch id, not
        /// from a standard id.
        /// </summary>
        public static List<SelectSpecificationView> SelectStandardModelList(this IEnumerable<PreviouslyUsedSpecificationView> views)
        {
            // A blank title falls back to the last-used message. Source joins the order
            // placeholder, the order number and a stage label: the as-found label for FieldCheck,
            // the as-left label for Adjusted, and nothing for any other type, which leaves a
            // trailing space.
            return views.Select(item => new SelectSpecificationView()
            {
                Id = item.MeasurementBatchId,
                Title = item.StandardTitle.IsNotNullOrWhiteSpace() ? item.StandardTitle : Resources.Message.SelectSpecification_LastUsed,
                Subtitle = item.StandardSubtitle,
                SpecificationCount = item.SpecificationCount,
                SpecificationType = SelectSpecificationType.SavedSpecification,
                Source = Resources.Message.Common_Order_Placeholder + " " + item.CustomOrderNumber + " " + (item.BatchType == MeasurementBatchType.FieldCheck ? Resources.Message.SelectSpecification_AsFoundSpecification 
                       : item.BatchType == MeasurementBatchType.Adjusted ? Resources.Message.SelectSpecification_AsLeftSpecification : string.Empty),
                Group = item.StandardGroup,
                ApplyForce = true,
                ApplyFit = true
            }).ToList();
        }
    }
}
