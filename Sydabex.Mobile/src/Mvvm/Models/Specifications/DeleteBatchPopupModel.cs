/*
 * Deletes a measurement batch and its related data through the measurement command service,
 * passing the service comments along.
 */
#region

using System.Threading.Tasks;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using Sydabex.Core.DependencyInjection;

#endregion

namespace Sydabex.Mobile.Mvvm.Models.Specifications
{
#region


#endregion

  public class DeleteBatchPopupModel
  {
    public async Task DeleteBatchCommandAsync(int measurementBatchId, string serviceComments)
    {
      await DependencyResolver.Resolve<IMeasurementCommandService>().DeleteMeasurementBatchAndRelatedAsync(measurementBatchId, serviceComments);
    }
  }
}
