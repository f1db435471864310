/*
 * Checks that every measurement tool in the list belongs to the given service order item; because
 * All is used, an empty list yields true.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Entities.Measurements;

namespace Sydabex.Services.Extensions
{
    public static class AuxiliaryToolsExtension
    {
        public static bool AllContainsOrderItemId(this List<MeasurementTool> measurementTools, int serviceOrderItemId)
        {
            return measurementTools.All(item => item.ServiceOrderItemId == serviceOrderItemId);
        }
    }
}
