/*
 * Declares asynchronous loaders of measurement report data, scoped to a service order or to an
 * array of item ids. They cover reference standards, measurement fields and chart data.
 * Measurements come back together as as-found, as-left and all lists.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Mobile.Reporting.Storage.Views;
using Sydabex.Report.Datasets;

namespace Sydabex.Mobile.Reporting.Service.Services.Interface;

public interface IMeasurementService
{
    Task<List<ReferenceStandardReport>> GetReferenceStandardsByItemsAsync(int[] serviceOrderItemIds);
    /// <summary>
    /// The order-wide and item-array variants return the same three-list tuple, so callers can
    /// handle either scope the same way.
    /// </summary>
    Task<(List<MeasurementReport> asFoundMeasurements, List<MeasurementReport> asLeftMeasurements, List<MeasurementAllReport> allMeasurements)> GetMeasurementReportsByOrderAsync(int serviceOrderId);
    Task<(List<MeasurementReport> asFoundMeasurements, List<MeasurementReport> asLeftMeasurements, List<MeasurementAllReport> allMeasurements)> GetMeasurementReportsByItemsAsync(int[] serviceOrderItemIds);
    Task<List<MeasurementFieldReport>> GetMeasurementFieldsByOrderItemsAsync(int[] serviceOrderItemIds);
    Task<List<ReferenceStandardReport>> GetReferenceStandardsByOrderAsync(int serviceOrderId);
    Task<List<MeasurementFieldReport>> GetMeasurementFieldsByOrderAsync(int serviceOrderId);
    Task<List<MeasurementChartReport>> GetMeasurementChartReportsAsync(int[] serviceOrderItemIds);
}
