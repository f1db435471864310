/*
 * Tells a sync server which rows, as reported dirty by the repositories, this employee holds for
 * the current sync session, and later withdraws that claim. Two update methods each read
 * GetDirtyAsync from a fixed set of repositories on the shared unit of work. They skip the network
 * when every set is empty and otherwise POST one DataReservation per row, grouped in one list per
 * table. The delete method sends a DELETE carrying the same startSyncDate and employeeId that the
 * updates stamp into each reservation. All requests go through the RestService inherited from
 * HttpBaseService.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Core.Utils;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Http.Rest;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;
using Sydabex.Sync.Models.Post;
namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest;

/// <summary>
/// Needs a unit of work for reading rows and a REST client, which is passed to the base class, for
/// sending them.
/// </summary>
internal sealed class DataReservationService : HttpBaseService, IDataReservationService
{
    /// <summary>
    /// The only source of rows to reserve; both update methods read their repositories through it,
    /// and nothing here writes to it.
    /// </summary>
    private readonly ISyncUnitOfWork _uow;

    public DataReservationService(
        ISyncUnitOfWork uow,
        IRestService restService
        ) : base(restService)
    {
        this._uow = uow;
    }

    /// <summary>
    /// Reservations for the measurement form come from nine repositories and go out as nine lists.
    /// startSyncDate serves both as each row's SessionId and as a top-level body field.
    /// </summary>
    public async Task UpdateMeasurementFormDataReservationAsync(string token, string domain, DateTime startSyncDate,
        int employeeId, CancellationToken cancellationToken = default)
    {
        // The reads run one after another, each awaited before the next starts. None of them
        // receives cancellationToken, so the POST is the first step that can be cancelled.
        var measurements = await _uow.MeasurementRepository.GetDirtyAsync();
        var mBatches = await _uow.MeasurementBatchRepository.GetDirtyAsync();
        var mPoints = await _uow.MeasurementPointRepository.GetDirtyAsync();
        var mPointTolerances = await _uow.MeasurementPointToleranceRepository.GetDirtyAsync();
        var mSets = await _uow.MeasurementSetRepository.GetDirtyAsync();
        var mFields = await _uow.MeasurementFieldRepository.GetDirtyAsync();
        var mTools = await _uow.MeasurementToolRepository.GetDirtyAsync();
        var mConditions = await _uow.MeasurementConditionRepository.GetDirtyAsync();
        var mConditionFactors = await _uow.MeasurementConditionFactorRepository.GetDirtyAsync();

        // The request is skipped only when all nine sets are empty; if even one has rows, all nine
        // lists are sent, empty ones included. For example, three dirty measurements and nothing
        // else give mResults with three entries and eight empty lists.
        if (!mTools.Any() && !mBatches.Any() && !measurements.Any() && !mPoints.Any() && !mPointTolerances.Any() && !mSets.Any() && !mConditionFactors.Any() && !mConditions.Any() && !mFields.Any())
        {
            // Returns before AddToken, so the REST client is left untouched when there is nothing
            // to reserve.
            return;
        }

        // The token is set on the shared REST client before the request is built, as the base
        // class's AddItemsAsync also does on each call.
        RestService.AddToken(token);
        // The path segment differs from those of the service order and delete endpoints;
        // ComposeBaseUrl builds the base from domain.
        var requestUrl =
            $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/MeasurementFormDataReservation";
        // Each row becomes a DataReservation with its own Id and DataVersion, the caller's
        // employeeId, startSyncDate as SessionId, and a fixed table name literal. The anonymous
        // property names shape the body, and they do not follow the table names: mFormFields holds
        // MeasurementField rows and mResults holds Measurement rows. Renaming any of them changes
        // the request. The response is typed as string, but its content is never read.
        var response = await RestService.PostAsync<string>(requestUrl,
            new
            {
                mFormFields = mFields.Select(item => new DataReservation()
                {
                    DataVersion = item.DataVersion,
                    EmployeeId = employeeId,
                    SessionId = startSyncDate,
                    RowId = item.Id,
                    TableName = $"MeasurementField"
                }).ToList(),
                mTools = mTools.Select(item => new DataReservation()
                {
                    DataVersion = item.DataVersion,
                    EmployeeId = employeeId,
                    SessionId = startSyncDate,
                    RowId = item.Id,
                    TableName = $"MeasurementTool"
                }).ToList(),
                mBatches = mBatches.Select(item => new DataReservation()
                {
                    DataVersion = item.DataVersion,
                    EmployeeId = employeeId,
                    SessionId = startSyncDate,
                    RowId = item.Id,
                    TableName = $"MeasurementBatch"
                }).ToList(),
                mResults = measurements.Select(item => new DataReservation()
                {
                    DataVersion = item.DataVersion,
                    EmployeeId = employeeId,
                    SessionId = startSyncDate,
                    RowId = item.Id,
                    TableName = $"Measurement"
                }).ToList(),
                mPointTolerances = mPointTolerances.Select(item => new DataReservation()
                {
                    DataVersion = item.DataVersion,
                    EmployeeId = employeeId,
                    SessionId = startSyncDate,
                    RowId = item.Id,
                    TableName = $"MeasurementPointTolerance"
                }).ToList(),
                mPoints = mPoints.Select(item => new DataReservation()
                {
                    DataVersion = item.DataVersion,
                    EmployeeId = employeeId,
                    SessionId = startSyncDate,
                    RowId = item.Id,
                    TableName = $"MeasurementPoint"
                }).ToList(),
                mSets = mSets.Select(item => new DataReservation()
                {
                    DataVersion = item.DataVersion,
                    EmployeeId = employeeId,
                    SessionId = startSyncDate,
                    RowId = item.Id,
                    TableName = $"MeasurementSet"
                }).ToList(),
                mConFactors = mConditionFactors.Select(item => new DataReservation()
                {
                    DataVersion = item.DataVersion,
                    EmployeeId = employeeId,
                    SessionId = startSyncDate,
                    RowId = item.Id,
                    TableName = $"MeasurementConditionFactor"
                }).ToList(),
                mConditions = mConditions.Select(item => new DataReservation()
                {
                    DataVersion = item.DataVersion,
                    EmployeeId = employeeId,
                    SessionId = startSyncDate,
                    RowId = item.Id,
                    TableName = $"MeasurementCondition"
                }).ToList(),
                startSyncDate
            }, cancellationToken: cancellationToken);
        // Only the status is checked, and nothing is returned to the caller.
        response.CheckIsSuccessStatusCode();
    }

    /// <summary>
    /// Follows the same pattern for the service order form: eight repositories, including asset
    /// service records and schedules, each become one list in the body.
    /// </summary>
    public async Task UpdateServiceOrderDataReservationAsync(string token, string domain, DateTime startSyncDate,
        int employeeId, CancellationToken cancellationToken = default)
    {
        // These reads are also sequential and take no cancellation token.
        var orders = await _uow.ServiceOrderRepository.GetDirtyAsync();
        var orderItems = await _uow.ServiceOrderItemRepository.GetDirtyAsync();
        var orderItemParts = await _uow.ServiceOrderItemPartRepository.GetDirtyAsync();
        var orderItemTasks = await _uow.ServiceOrderItemTaskRepository.GetDirtyAsync();
        var orderTasks = await _uow.ServiceOrderTaskRepository.GetDirtyAsync();
        var serviceRecords = await _uow.AssetServiceRecordRepository.GetDirtyAsync();
        var serviceSchedule = await _uow.AssetServiceScheduleRepository.GetDirtyAsync();
        var fields = await _uow.ServiceOrderItemFieldRepository.GetDirtyAsync();
        
        // The request is skipped only when all eight sets are empty; if any rows are present,
        // every list is sent.
        if (!orders.Any() && !orderItems.Any() && !orderItemTasks.Any() && !orderItemParts.Any() && !orderTasks.Any() && !serviceRecords.Any() && !serviceSchedule.Any() && !fields.Any())
        {
            return;
        }

        // The token is set on the client only when a request will follow.
        RestService.AddToken(token);
        var requestUrl =
            $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/ServiceOrderFormDataReservation";
        // The keys follow no single pattern: sOItem holds ServiceOrderItem rows and
        // serviceOrderItemFields holds ServiceOrderItemField rows. The lists appear in a different
        // order from the reads, which has no effect because each is built from its own set.
        var response = await RestService.PostAsync<string>(requestUrl,
            new
            {
                sOrders = orders.Select(item => new DataReservation()
                {
                    DataVersion = item.DataVersion,
                    EmployeeId = employeeId,
                    SessionId = startSyncDate,
                    RowId = item.Id,
                    TableName = $"ServiceOrder"
                }).ToList(),
                sOItem = orderItems.Select(item => new DataReservation()
                {
                    DataVersion = item.DataVersion,
                    EmployeeId = employeeId,
                    SessionId = startSyncDate,
                    RowId = item.Id,
                    TableName = $"ServiceOrderItem"
                }).ToList(),
                sOItemParts = orderItemParts.Select(item => new DataReservation()
                {
                    DataVersion = item.DataVersion,
                    EmployeeId = employeeId,
                    SessionId = startSyncDate,
                    RowId = item.Id,
                    TableName = "ServiceOrderItemPart"
                }).ToList(),
                sOItemTasks = orderItemTasks.Select(item => new DataReservation()
                {
                    DataVersion = item.DataVersion,
                    EmployeeId = employeeId,
                    SessionId = startSyncDate,
                    RowId = item.Id,
                    TableName = "ServiceOrderItemTask"
                }).ToList(),
                sORecords = serviceRecords.Select(item => new DataReservation()
                {
                    DataVersion = item.DataVersion,
                    EmployeeId = employeeId,
                    SessionId = startSyncDate,
                    RowId = item.Id,
                    TableName = "AssetServiceRecord"
                }).ToList(),
                sSchedules = serviceSchedule.Select(item => new DataReservation()
                {
                    DataVersion = item.DataVersion,
                    EmployeeId = employeeId,
                    SessionId = startSyncDate,
                    RowId = item.Id,
                    TableName = "AssetServiceSchedule"
                }).ToList(),
                sOTasks = orderTasks.Select(item => new DataReservation()
                {
                    DataVersion = item.DataVersion,
                    EmployeeId = employeeId,
                    SessionId = startSyncDate,
                    RowId = item.Id,
                    TableName = "ServiceOrderTask"
                }).ToList(),
                serviceOrderItemFields = fields.Select(item => new DataReservation()
                {
                    DataVersion = item.DataVersion,
                    EmployeeId = employeeId,
                    SessionId = startSyncDate,
                    RowId = item.Id,
                    TableName = "ServiceOrderItemField"
                }).ToList(),
                startSyncDate
            }, cancellationToken: cancellationToken);
        response.CheckIsSuccessStatusCode();
    }

    /// <summary>
    /// Unlike the updates, this reads no repository and always sends its request, even when nothing
    /// was reserved. The body carries only startSyncDate and employeeId, the values the updates put
    /// into each reservation's SessionId and EmployeeId.
    /// </summary>
    public async Task DeleteDataReservationAsync(string token, string domain, DateTime startSyncDate, int employeeId, CancellationToken cancellationToken = default)
    {
        this.RestService.AddToken(token);
        var requestUrl =
            $"{UrlUtils.ComposeBaseUrl(domain)}/api/sync/DeleteDataReservation";
        // The DELETE carries a body rather than query parameters, and its string result is not
        // inspected.
        var response = await this.RestService.DeleteAsync<string>(requestUrl,
            new
            {
                startSyncDate,
                employeeId
            }, 
            cancellationToken: cancellationToken);
        response.CheckIsSuccessStatusCode();
    }
}
