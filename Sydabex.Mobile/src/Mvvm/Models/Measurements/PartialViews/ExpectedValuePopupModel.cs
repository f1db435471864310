/*
 * Saves a measurement point's expected value through the measurement command service.
 */
using System.Threading.Tasks;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using Sydabex.Core.DependencyInjection;

namespace Sydabex.Mobile.Mvvm.Models.Measurements.PartialViews
{
    /// <summary>
    /// Stores the test and base value entered for a measurement point's expected value.
    /// </summary>
    public static class ExpectedValuePopupModel
    {
        public static async Task UpdateExpectedValueAsync(int measurementPointId, string testValue, string baseValue)
        {
            // The service is resolved on each call, and the strings go into the descriptor
            // unchanged; any failure of the service surfaces to the awaiting caller.
            await DependencyResolver.Resolve<IMeasurementCommandService>().UpdateExpectedValueAsync(new UpdateExpectedValueDescriptor
            {
                MeasurementPointId = measurementPointId,
                TestValue = testValue,
                BaseValue = baseValue
            });
        }
    }
}
