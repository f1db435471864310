/*
 * Declares asynchronous queries and a batch-keyed delete over MeasurementField entities, on top of
 * the shared base measurement repository. Fields are reached through company, measurement set,
 * order item, batch or point ids. A separate group of members ties fields to asset attributes: one
 * lists asset custom field views for an order, one lists the item's fields that are linked to an
 * attribute, and one reads a single attribute value as a string.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Storage.Views;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Repositories.Measurements.Interfaces
{
    public interface IMeasurementFieldRepository : IBaseMeasurementRepository<MeasurementField>
    {
        /// <summary>
        /// Takes a company id together with the field ids and answers with one bool for the whole
        /// array, not one result per id.
        /// </summary>
        Task<bool> IsMeasurementFieldsValidAsync(int companyId, int[] measurementFieldIds);
        Task<List<MeasurementFieldView>> GetMeasurementFieldViewsAsync(int measurementSetId, IEnumerable<string> fieldIds);
        Task<List<MeasurementField>> GetMeasurementFieldsByOrderItemAsync(int serviceOrderItemId);
        Task<List<MeasurementField>> GetMeasurementFieldsByMeasurementSetIdsAsync(List<int> measurementSetIds);
        Task<int[]> GetMeasurementFieldIdsByBatchesAsync(int[] measurementBatchIds);
        Task DeleteMeasurementFieldsByBatchAsync(int[] measurementBatchIds);
        Task<List<MeasurementField>> GetMeasurementFieldsByPointsAsync(int[] measurementPointIds);
        Task<List<MeasurementField>> GetCalculatedMeasurementFieldsByBatchAsync(int measurementBatchId);
        Task<List<MeasurementField>> GetCalculatedMeasurementFieldsBySetAsync(int measurementSetId);
        Task<List<AssetCustomFieldView>> GetAssetCustomFieldViewsWithLinkedAttributeAsync(int serviceOrderId);
        /// <summary>
        /// The order item's fields that are linked to an asset attribute.
        /// </summary>
        Task<List<MeasurementField>> GetByServiceOrderIdHavingAssetCustomFieldAsync(int serviceOrderItemId);
        /// <summary>
        /// The value of the named attribute of the asset (or of its product); null when it has none.
        /// </summary>
        Task<string> GetAssetCustomFieldValueAsync(int assetId, string linkedAttribute);
    }
}
