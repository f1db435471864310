/*
 * Clears an employee tool selection's asset, service order, selection date and session token by
 * setting each to null, changing the passed object in place.
 */
using Sydabex.Entities.Measurements;

namespace Sydabex.Services.Extensions
{
    public static class EmployeeToolSelectionExtension
    {
        public static void ResetSelectionParameters(this EmployeeToolSelection employeeToolSelection)
        {
            employeeToolSelection.AssetId = null;
            employeeToolSelection.ServiceOrderId = null;
            employeeToolSelection.SelectionDate = null;
            employeeToolSelection.SessionToken = null;
        }
    }
}
