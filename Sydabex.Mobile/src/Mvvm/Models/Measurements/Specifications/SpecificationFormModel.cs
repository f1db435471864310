/*
 * Each method resolves its service through DependencyResolver at call time and returns that
 * service's task without awaiting it. The model keeps no state, so the caller chooses when and in
 * what order to await. The batch and set loaders take the same batch id but go to different
 * services.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Data.Views.Tools;
using Sydabex.Services.Services.Parameters.Interfaces;

namespace Sydabex.Mobile.Mvvm.Models.Measurements.Specifications
{
    /// <summary>
    /// Loads what the specification form shows: the parameters, the batch and its sets with
    /// their points.
    /// </summary>
    public class SpecificationFormModel : BaseModel
    {
        public Task<List<ParameterView>> GetParametersAsync()
        {
            return DependencyResolver.Resolve<IParameterService>().GetParameterViewsAsync();
        }

        public Task<MeasurementBatchModel> GetMeasurementBatchViewAsync(int measurementBatchId)
        {
            return DependencyResolver.Resolve<IMeasurementBatchService>().GetMeasurementBatchModelAsync(measurementBatchId);
        }

        /// <summary>
        /// Sets with their points come from the point service, keyed by batch.
        /// </summary>
        public Task<List<MeasurementSetView>> GetMeasurementSetViewsAsync(int measurementBatchId)
        {
            return DependencyResolver.Resolve<IMeasurementPointService>().GetMeasurementSetViewsByBatchAsync(measurementBatchId);
        }
    }
}
