/*
 * Reacts to MeasurementPointsCreatedEvent by gathering the tolerance views of every created point
 * into one flat list, then saving that list in a single call to the tolerance service.
 */
using System.Linq;
using Sydabex.Core.Events;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using Sydabex.Services.Events.Measurments;
using System.Threading.Tasks;

namespace Sydabex.Services.Events.Consumers.Measurments
{
    public class AddMeasurementPointToleranceEventConsumer : IAsyncConsumer<MeasurementPointsCreatedEvent>
    {
        private readonly IMeasurementPointToleranceService _measurementPointToleranceService;

        public AddMeasurementPointToleranceEventConsumer(IMeasurementPointToleranceService measurementPointToleranceService)
        {
            _measurementPointToleranceService = measurementPointToleranceService;
        }

        public async Task HandleEventAsync(MeasurementPointsCreatedEvent eventMessage)
        {
            // SelectMany flattens the per-point lists: points with 2 and 3 tolerances give one
            // list of 5. There is no empty check, so the service is called even when the list is
            // empty.
            var measurementPointToleranceViews = eventMessage.MeasurementPointViews
                .SelectMany(item => item.MeasurementPointToleranceViews)
                .ToList();
            await _measurementPointToleranceService.AddMeasurementPointTolerancesAsync(measurementPointToleranceViews);
        }
    }
}
