/*
 * Each call resolves its measurement service when invoked and returns the service's task
 * unawaited, and nothing is kept between calls. Standards and their counters for the same service
 * order item load independently, and one chosen standard can then be applied to a batch.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MeasurementCommon.Storage.Views;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.Measurements;

namespace Sydabex.Mobile.Mvvm.Models.Measurements.Specifications
{
    /// <summary>
    /// Loads the standards (specifications) that can be chosen for a service order item, their
    /// counters, and applies the chosen one to a measurement batch.
    /// </summary>
    public class SpecificationsListModel : BaseModel
    {
        public Task<List<SelectSpecificationView>> GetStandardsAsync(int serviceOrderItemId, MeasurementStandardFilter filter)
        {
            return DependencyResolver.Resolve<IMeasurementService>().GetStandardsAsync(serviceOrderItemId, filter);
        }

        public Task<StandardCountersView> GetStandardsCountersAsync(int serviceOrderItemId)
        {
            return DependencyResolver.Resolve<IMeasurementService>().GetStandardsCountersAsync(serviceOrderItemId);
        }

        /// <summary>
        /// The type and both ids go to the command service as given, and the result it reports
        /// comes back unchanged for the caller to act on.
        /// </summary>
        public Task<SelectSpecificationResult> ApplySelectedSpecificationAsync(SelectSpecificationType specificationType, int identificatorId, int measurementBatchId)
        {
            return DependencyResolver.Resolve<IMeasurementCommandService>().ApplySelectedSpecificationAsync(specificationType, identificatorId, measurementBatchId);
        }
    }
}
