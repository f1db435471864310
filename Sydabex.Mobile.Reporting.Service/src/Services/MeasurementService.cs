/*
 * Assembles measurement data for service-order reports from the report repository. The by-items
 * and by-order measurement methods take the same path. They load measurement and condition-factor
 * views, drop unfilled measurements from points, and map what remains to report models. Each set
 * is split into as-found and as-left, each measurement set is enriched with its matching factors,
 * and both are merged into the combined list. Reference-standard and field lookups return
 * repository results unchanged. The chart method builds current-point models, adds per-item
 * comparison points from earlier orders, and hands all of them to ServiceReportUtil.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Report.Chart.Models;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Mobile.Reporting.Service.Extensions;
using Sydabex.Mobile.Reporting.Service.Services.Interface;
using Sydabex.Mobile.Reporting.Service.Utils;
using Sydabex.Mobile.Reporting.Storage.Repositories.Interfaces;
using Sydabex.Report.Core.Enums;
using Sydabex.Report.Datasets;
using Sydabex.Report.Utils;
using Sydabex.Report.Views;

namespace Sydabex.Mobile.Reporting.Service.Services
{
    internal sealed class MeasurementService : IMeasurementService
    {
        private readonly IReportRepository _reportRepository;

        public MeasurementService(IReportRepository reportRepository)
        {
            _reportRepository = reportRepository;
        }

        public async Task<(List<MeasurementReport> asFoundMeasurements,
            List<MeasurementReport> asLeftMeasurements,
            List<MeasurementAllReport> allMeasurements)> GetMeasurementReportsByItemsAsync(
                int[] serviceOrderItemIds)
        {

            // The measurement and factor queries run one after another, each scoped to the same
            // item ids.
            var measurementViews = await _reportRepository.GetMeasurementViewsByItemsAsync(serviceOrderItemIds);

            var conditionFactorViews = await _reportRepository.GetMeasurementFactorViewsByItemsAsync(serviceOrderItemIds);

            // Models
            var measurementReports = SydabexMapper.ToModel<List<MeasurementReport>>(measurementViews.FilterNotFilledMeasurementsFromPoints());

            // These filters pick from one mapped list, so a report that matches neither
            // OnlyAsFound nor OnlyAsLeft ends up in neither list.
            var asFoundMeasurements = measurementReports.Where(item => item.OnlyAsFound()).ToList();

            var asLeftMeasurements = measurementReports.Where(item => item.OnlyAsLeft()).ToList();

            var conditionFactorReports = SydabexMapper.ToModel<List<MeasurementConditionFactorReport>>(conditionFactorViews);

            var asFoundCondFactors = conditionFactorReports.Where(item => item.OnlyAsFound()).ToList();

            var asLeftCondFactors = conditionFactorReports.Where(item => item.OnlyAsLeft()).ToList();

            // As-found measurements are paired only with as-found factors, and as-left with
            // as-left. This runs before the combined list is built, so that list is made from the
            // updated reports.
            MeasurementReportUtil.UpdateAdditionalMeasurementReportData(asFoundMeasurements, asFoundCondFactors);
            MeasurementReportUtil.UpdateAdditionalMeasurementReportData(asLeftMeasurements, asLeftCondFactors);

            var allMeasurements = MeasurementReportUtil.GetMeasurementAllReportData(asFoundMeasurements, asLeftMeasurements);

            return (asFoundMeasurements, asLeftMeasurements, allMeasurements);
        }

        public async Task<(List<MeasurementReport> asFoundMeasurements,
            List<MeasurementReport> asLeftMeasurements,
            List<MeasurementAllReport> allMeasurements)> GetMeasurementReportsByOrderAsync(
                int serviceOrderId)
        {
            // Mirrors the by-items method step for step, but every query is scoped to a single
            // service order.
            var measurementViews = await _reportRepository.GetMeasurementViewsByOrderAsync(serviceOrderId);

            var conditionFactorViews = await _reportRepository.GetMeasurementFactorViewsByOrderAsync(serviceOrderId);

            // Models
            var measurementReports = SydabexMapper.ToModel<List<MeasurementReport>>(measurementViews.FilterNotFilledMeasurementsFromPoints());

            var asFoundMeasurements = measurementReports.Where(item => item.OnlyAsFound()).ToList();

            var asLeftMeasurements = measurementReports.Where(item => item.OnlyAsLeft()).ToList();

            var conditionFactorReports = SydabexMapper.ToModel<List<MeasurementConditionFactorReport>>(conditionFactorViews);

            var asFoundCondFactors = conditionFactorReports.Where(item => item.OnlyAsFound()).ToList();

            var asLeftCondFactors = conditionFactorReports.Where(item => item.OnlyAsLeft()).ToList();

            MeasurementReportUtil.UpdateAdditionalMeasurementReportData(asFoundMeasurements, asFoundCondFactors);
            MeasurementReportUtil.UpdateAdditionalMeasurementReportData(asLeftMeasurements, asLeftCondFactors);

            var allMeasurements = MeasurementReportUtil.GetMeasurementAllReportData(asFoundMeasurements, asLeftMeasurements);

            return (asFoundMeasurements, asLeftMeasurements, allMeasurements);
        }

        /// <summary>
        /// The repository result is returned as is, with no mapping or filtering here.
        /// </summary>
        public async Task<List<ReferenceStandardReport>> GetReferenceStandardsByItemsAsync(int[] serviceOrderItemIds)
        {
            var referenceStandardReports = await _reportRepository.GetReferenceStandardsByItemsAsync(serviceOrderItemIds);

            return referenceStandardReports;
        }

        public async Task<List<ReferenceStandardReport>> GetReferenceStandardsByOrderAsync(int serviceOrderId)
        {
            var referenceStandardReports = await _reportRepository.GetReferenceStandardsByOrderAsync(serviceOrderId);

            return referenceStandardReports;
        }

        public async Task<List<MeasurementFieldReport>> GetMeasurementFieldsByOrderItemsAsync(int[] serviceOrderItemIds)
        {
            var reports = await _reportRepository.GetMeasurementFieldsByOrderItemsAsync(serviceOrderItemIds);

            return reports;
        }

        public async Task<List<MeasurementFieldReport>> GetMeasurementFieldsByOrderAsync(int serviceOrderId)
        {
            var reports = await _reportRepository.GetMeasurementFieldsByOrderAsync(serviceOrderId);

            return reports;
        }

        /// <summary>
        /// Returns list of <see cref="MeasurementChartReport"/>
        /// </summary>
        public async Task<List<MeasurementChartReport>> GetMeasurementChartReportsAsync(int[] serviceOrderItemIds)
        {
            // These views feed both the current-point models and the lookup keys for the
            // comparison queries below.
            var measurementViews = await _reportRepository.GetMeasurementChartViewsAsync(serviceOrderItemIds);

            // Current points are built for every loaded view at once, without passing a per-item
            // id.
            var measurementModels = MeasurementReportUtil.ToMeasurementChartModels(measurementViews, PointType.Current);

            // Keeps only views whose item id is in the requested array; the arrays collected from
            // them below may repeat values, except the nominals, which are made distinct.
            var measurementGroupingViews = measurementViews.Where(item => serviceOrderItemIds.Contains(item.ServiceOrderItemId)).ToList();

            var locatorIds = measurementGroupingViews.Select(item => item.ProductId).ToArray();

            var orderIds = measurementGroupingViews.Select(item => item.ServiceOrderId).ToArray();

            var vendorIds = measurementGroupingViews.Select(item => item.ClientVendorId).ToArray();

            var nominalValues = measurementGroupingViews.Select(item => item.Nominal).Distinct().ToArray();

            var previousMeasurementViews = new List<MeasurementChartView>();

            // One batched query fetches candidates for all items. The loop then narrows them per
            // item, so the repository is not called once per item.
            var similarPreviousViews =
                await _reportRepository.GetSimilarMeasurementChartViewsAsync(nominalValues, locatorIds, orderIds, vendorIds);

            foreach (var serviceOrderItemId in serviceOrderItemIds)
            {
                var measurementGroupViews = measurementViews.Where(item => item.ServiceOrderItemId == serviceOrderItemId).ToList();

                // An item with no loaded views gets no comparison points and is skipped.
                if (measurementGroupViews.Empty())
                {
                    continue;
                }

                // The first view of the item supplies its product, order and vendor, which the
                // comparison filters match against.
                var locatorId = measurementGroupViews.Select(item => item.ProductId).First();

                var orderId = measurementGroupViews.Select(item => item.ServiceOrderId).First();

                var vendorId = measurementGroupViews.Select(item => item.ClientVendorId).First();

                // Overwrites the batch-wide nominal array with this item's own nominals, so later
                // filters compare only against values measured on this item.
                nominalValues = measurementGroupViews.Select(item => item.Nominal).Distinct().ToArray();

                // Candidate rule for same-vendor history: an earlier order, the same product, the
                // same vendor, and a nominal this item also has.
                var prevViews =
                    previousMeasurementViews.Where(item => item.ServiceOrderId < orderId)
                                            .Where(item => item.ProductId == locatorId)
                                            .Where(item => item.ClientVendorId == vendorId)
                                            .Where(item => nominalValues.Contains(item.Nominal)).ToList();

                // The current item id is passed so these points are grouped with the item they are
                // compared against.
                measurementModels.AddRange(MeasurementReportUtil.ToMeasurementChartModels(prevViews, PointType.SamePrevious, serviceOrderItemId));

                // Similar history differs from the same-vendor filter only in requiring a
                // different vendor. Example: an item on order 50 with product 7, vendor 3 and
                // nominal 10 accepts a view from order 42, product 7, vendor 5, nominal 10. It
                // rejects views from order 50 or from vendor 3.
                var similarPrevViews =
                    similarPreviousViews.Where(item => item.ServiceOrderId < orderId)
                                        .Where(item => item.ProductId == locatorId)
                                        .Where(item => item.ClientVendorId != vendorId)
                                        .Where(item => nominalValues.Contains(item.Nominal)).ToList();

                measurementModels.AddRange(MeasurementReportUtil.ToMeasurementChartModels(similarPrevViews, PointType.SimilarPrevious, serviceOrderItemId));
            }

            // All accumulated models (current, same-previous and similar-previous) are converted
            // into chart reports in one call.
            var measurementChartReports = await ServiceReportUtil.GetChartReportModelsAsync(measurementModels);

            return measurementChartReports;
        }
    }
}
