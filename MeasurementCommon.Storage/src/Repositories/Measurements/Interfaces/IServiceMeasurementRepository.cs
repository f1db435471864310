/*
 * Reads settings and conversion views for one service order item and batch type. This is a
 * standalone interface that does not extend the base repository, and both members take the same
 * pair of arguments.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Models.Measurements.Init;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Repositories.Measurements.Interfaces;

public interface IServiceMeasurementRepository
{
    Task<List<ServiceMeasurementSettingsView>> GetServiceMeasurementViewsAsync(int serviceOrderItemId,
        MeasurementBatchType batchType);

    Task<List<ServiceMeasurementConversionsView>> GetServiceMeasurementConversionsViewsAsync(int serviceOrderItemId,
        MeasurementBatchType batchType);
}
