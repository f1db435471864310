/*
 * Derives the result statuses of service order items and completes asset service records from
 * subcontractor data. SetServiceOrderItemResults takes result views for many items and uses only
 * the rows of the given item. It folds them into as-found and as-left statuses through
 * MeasurementUtil, then combines those two into an overall status. HasChanges decides whether the
 * item is written to. CompleteFromSubcontractor chooses one subcontractor row per record and
 * copies its results and next-service details onto the record.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Utils;
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Domain.Views.ServiceOrderItem;

namespace ServiceOrderCommon.Service.Utils
{
    public static class ServiceOrderUtil
    {
        public static bool SetServiceOrderItemResults(List<ServiceOrderItemResultView> views,
            ServiceOrderItem serviceOrderItem)
        {
            // The as-found and as-left results are computed separately, each with the item's own
            // check setting, before they are combined.
            var asFoundResult = MeasurementUtil.CumulativeAsFoundResultStatus(
                views.Where(item => item.ServiceOrderItemId == serviceOrderItem.Id),
                serviceOrderItem.AsFoundCheck);

            var asLeftResult = MeasurementUtil.CumulativeAsLeftResultStatus(
                views.Where(item => item.ServiceOrderItemId == serviceOrderItem.Id), serviceOrderItem.AsLeftCheck);

            var resultStatus = MeasurementUtil.CumulativeResultStatus(asFoundResult, asLeftResult);

            // The three fields are assigned only when at least one differs, and the returned flag
            // tells the caller whether the item was modified.
            var hasChanges = serviceOrderItem.HasChanges(resultStatus, asFoundResult, asLeftResult);
            if (hasChanges)
            {
                serviceOrderItem.AsFoundResult = asFoundResult;
                serviceOrderItem.AsLeftResult = asLeftResult;
                serviceOrderItem.ResultStatus = resultStatus;
            }

            return hasChanges;
        }

        public static bool HasChanges(this ServiceOrderItem serviceOrderItem, ServiceResultStatus resultStatus,
            ServiceResultStatus? asFoundResult, ServiceResultStatus? asLeftResult)
        {
            // The nullable comparisons treat two nulls as equal and a null against a value as a
            // change.
            return
                serviceOrderItem.AsFoundResult != asFoundResult || serviceOrderItem.AsLeftResult != asLeftResult ||
                serviceOrderItem.ResultStatus != resultStatus;
        }


        public static void CompleteFromSubcontractor(this AssetServiceRecord assetServiceRecord,
            List<SubcontractorItemView> views)
        {
            // Among this record's rows that have a next service date, the earliest date wins. If
            // no row has a date, the first matching row is used. If the record has no rows at all,
            // the method returns without changing the record.
            var item =
                views.Where(item => item.AssetServiceRecordId == assetServiceRecord.Id)
                    .Where(item => item.NextServiceDate.HasValue).OrderBy(item => item.NextServiceDate)
                    .FirstOrDefault() ?? views.FirstOrDefault(item => item.AssetServiceRecordId == assetServiceRecord.Id);
            if (item == null)
                return;
            // Completion is applied before the next-service update, and both take their values
            // from the same chosen row.
            assetServiceRecord.CompleteFromOrderItem(item.ResultStatus, item.AsFoundResult, item.AsLeftResult,
                item.CompletedOn);
            assetServiceRecord.UpdateNextService(item.NextServiceDate, item.NextServiceLevel, item.NextServiceLevelCode);
        }
    }
}
