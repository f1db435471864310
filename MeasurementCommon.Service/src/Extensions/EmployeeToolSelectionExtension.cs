/*
 * Clears an employee's tool selection in place by setting its asset, service order, selection date
 * and session token to null, leaving every other property of the model as it was.
 */
using MeasurementCommon.Domain.Models.Tools;

namespace MeasurementCommon.Service.Extensions
{
    /// <summary>
    /// Extension class for EmployeeToolSelection models.
    /// </summary>
    public static class EmployeeToolSelectionExtension
    {
        #region Extensions

        public static void ResetSelectionParameters(this EmployeeToolSelection employeeToolSelection)
        {
            employeeToolSelection.AssetId = null;
            employeeToolSelection.ServiceOrderId = null;
            employeeToolSelection.SelectionDate = null;
            employeeToolSelection.SessionToken = null;
        }

        #endregion Extensions
    }
}
