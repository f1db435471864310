/*
 * Single entry point to order storage: one read-only property per repository, generic SQL and
 * stored procedure helpers that return typed lists or a single value, a way to open a transaction,
 * and an asynchronous commit. Because every repository is reached through the same object, one
 * instance can serve work across assets, orders, schedules, agreements, pricing, companies and
 * tools. Notes and measurement batches are typed with the generic IBaseOrderRepository itself.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

using ServiceOrderCommon.Storage.Repositories.Agreements.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Areas.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Assets.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Orders.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Catalog.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Companies.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Schedules.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Clients.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Services.Interfaces;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Tools.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Settings.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Pracing.Interfaces;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Domain.Models.Measurements;


namespace ServiceOrderCommon.Storage.Persistence.Uow
{
  public interface IOrderUnitOfWork
  {
    /// <summary>
    /// Asynchronous commit returning an int; entity logging stays off unless the caller passes
    /// true.
    /// </summary>
    Task<int> CompleteAsync(bool enableEntityLogging = false);

    /// <summary>
    /// Runs the given SQL with an optional parameter object and returns the results as a List of T;
    /// param defaults to null for statements without parameters.
    /// </summary>
    Task<List<T>> QueryAsync<T>(string sql, object param = null);

    /// <summary>
    /// Same shape as QueryAsync, but the string is a stored procedure name rather than SQL text.
    /// </summary>
    Task<List<T>> StoredProcedureAsync<T>(string name, object param = null);

    /// <summary>
    /// Returns one T instead of a list, so the caller gets a single value.
    /// </summary>
    Task<T> QueryFirstOrDefaultAsync<T>(string sql, object param = null);

    /// <summary>
    /// Opens a transaction and hands it back as a disposable IDbTransaction; isolation is
    /// ReadCommitted unless another level is given.
    /// </summary>
    IDbTransaction BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadCommitted);

    /// <summary>
    /// The item repository carries the agreement view queries for segments, pricing, assets and the
    /// master agreement.
    /// </summary>
    IServiceAgreementRepository ServiceAgreementRepository { get; }
    IServiceAgreementItemRepository ServiceAgreementItemRepository { get; }

    IAssetRepository AssetRepository { get; }
    IAssetVendorRepository AssetVendorRepository { get; }
    IAssetAttributeRepository AssetAttributeRepository { get; }
    IAssetServiceScheduleRepository AssetServiceScheduleRepository { get; }
    IAssetSystemComponentRepository AssetSystemComponentRepository { get; }

    /// <summary>
    /// Order repositories for assignments, items and their tasks, statuses and status history,
    /// notes, the order itself and asset service records.
    /// </summary>
    IServiceOrderAssignmentRepository ServiceOrderAssignmentRepository { get;  }
    IServiceOrderItemRepository ServiceOrderItemRepository { get; }
    IServiceOrderItemTaskRepository ServiceOrderItemTaskRepository { get; }
    IServiceOrderItemStatusRepository ServiceOrderItemStatusRepository { get; }
    IServiceOrderItemStatusHistoryRepository ServiceOrderItemStatusHistoryRepository { get; }
    IBaseOrderRepository<ServiceOrderNote> ServiceOrderNoteRepository { get; }
    IServiceOrderRepository ServiceOrderRepository { get; }
    IAssetServiceRecordRepository AssetServiceRecordRepository { get; }

    ICategoryRepository CategoryRepository { get; }

    ISegmentEmployeeRepository SegmentEmployeeRepository { get; }
    IServiceScheduleOptionRepository ServiceScheduleOptionRepository { get; }
    IServiceScheduleRepository ServiceScheduleRepository { get; }
    IServiceScheduleSegmentRepository ServiceScheduleSegmentRepository { get; }

    /// <summary>
    /// Item fields, parts, order tasks and measurement batches; the batch repository is the generic
    /// base type.
    /// </summary>
    IServiceOrderItemFieldRepository ServiceOrderItemFieldRepository { get; }
    IServiceOrderItemPartRepository ServiceOrderItemPartRepository { get; }
    IServiceOrderTaskRepository ServiceOrderTaskRepository { get; }
    IBaseOrderRepository<MeasurementBatch> MeasurementBatchRepository { get; }

    ISettingRepository SettingRepository { get; }

    IClientVendorRepository ClientVendorRepository { get; }
    IClientVendorSiteRepository ClientVendorSiteRepository { get; }
    IServiceContractRepository ServiceContractRepository { get; }

    IServiceTypeRepository ServiceTypeRepository { get; }
    IServiceTaskRepository ServiceTaskRepository { get; }

    IServicePricingRepository ServicePricingRepository { get; }
    IServiceTaskPriceRepository ServiceTaskPriceRepository { get; }
    IServiceTaskPriceAttributeRepository ServiceTaskPriceAttributeRepository { get; }

    IAddressRepository AddressRepository { get; }
    ICompanyRepository CompanyRepository { get; }
    ISiteRepository SiteRepository { get; }
    IEmployeeRepository EmployeeRepository { get; }
    IServiceProviderRepository ServiceProviderRepository { get; }
    
    IToolServiceRecordRepository ToolServiceRecordRepository { get; }
    
    /// <summary>
    /// Areas and client areas; each adds one lookup to the generic repository.
    /// </summary>
    IAreaRepository AreaRepository { get; }
    IClientAreaRepository ClientAreaRepository { get; }
    IServiceLevelRepository ServiceLevelRepository { get;}
    
    IServiceOptionRepository ServiceOptionRepository { get; }
    IServiceGroupRepository ServiceGroupRepository { get; }
  }
}
