/*
 * Turns an auxiliary measurement tool into a regular one by clearing IsAuxiliary on the instance
 * passed in.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Entities.Measurements;

namespace Sydabex.Entities.Extensions.Measurements
{
    public static class MeasurementToolExtention
    {
        public static void ConvertAuxiliaryToMeasurementTool(this MeasurementTool measurementTool)
        {
            measurementTool.IsAuxiliary = false;
        }
    }
}
