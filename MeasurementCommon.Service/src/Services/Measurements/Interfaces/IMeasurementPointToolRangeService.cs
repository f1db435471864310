/*
 * Declares one asynchronous operation that deletes measurement point tool ranges by an array of
 * their ids.
 */
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Measurements.Interfaces
{
    public interface IMeasurementPointToolRangeService
    {
        Task DeleteMeasurementPointToolRangesAsync(int[] measurementPointToolRangeIds);
    }
}
