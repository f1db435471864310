/*
 * Contract for measurement field values: defaults seeded from asset or tool attributes,
 * recalculation within a batch, direct edits, reverting, and computing one field's value.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MeasurementCommon.Storage.Views;

namespace MeasurementCommon.Service.Services.Measurements.Interfaces
{
    public interface IMeasurementFieldService
    {
        /// <summary>
        /// Both seeding members take an order item ID plus either an asset ID or a tool ID.
        /// </summary>
        Task UpsertDefaultValueByUutAttributeAsync(int serviceOrderItemId, int assetId);

        Task UpsertDefaultValueByToolAttributeAsync(int serviceOrderItemId, int toolId);

        Task RecalculateMeasurementFieldsAsync(int measurementBatchId, int[] measurementPointIds);

        Task UpdateAsync(int measurementFieldId, string value);

        /// <summary>
        /// Keyed by service order ID, unlike the order item IDs used by the other members here.
        /// </summary>
        Task<List<AssetCustomFieldView>> GetAssetCustomFieldViewsWithLinkedAttributeAsync(
            int serviceOrderId);

        Task RevertToOriginalValueAsync(int measurementFieldId);

        /// <summary>
        /// Calculates and saves the field value; returns (errors, value), errors null on success.
        /// </summary>
        Task<(string error, string result)> CalculateValueAsync(int measurementFieldId);
    }
}
