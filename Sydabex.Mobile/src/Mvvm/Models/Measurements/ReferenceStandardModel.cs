/*
 * Reads a service order item's auxiliary tools as selectable rows and deletes chosen ones,
 * resolving the needed service on each call.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;

namespace Sydabex.Mobile.Mvvm.Models.Measurements
{
    /// <summary>
    /// Loads and deletes the auxiliary tools (reference standards) of a service order item.
    /// </summary>
    public class ReferenceStandardModel : BaseModel
    {
        public async Task<ObservableCollection<AuxilityToolDataModel>> GetAuxilityToolDataModelAsync(int serviceOrderItemId)
        {
            var views = await DependencyResolver.Resolve<Sydabex.Services.Services.Measurements.Interfaces.IMeasurementInitService>()
                .GetAuxilityToolViewsAsync(serviceOrderItemId);

            // Each view becomes one row, in the order the service returned them; no views give an
            // empty collection.
            return views.Select(SydabexMapper.Map<AuxilityToolDataModel>).ToObservableCollection();
        }

        public async Task DeleteSelectedReferenceStandardsAsync(int[] toolIds, int serviceOrderItemId)
        {
            // The tool ids and the order item id pass unchanged to the command service.
            await DependencyResolver.Resolve<IMeasurementCommandService>().DeleteReferenceStandardsAsync(toolIds, serviceOrderItemId);
        }
    }
}
