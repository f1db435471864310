/*
 * Adds company-scoped status checks to the base repository: an existence test, and title and name
 * lookups keyed by a WorkStatus value.
 */
using System.Threading.Tasks;
using MeasurementCommon.Domain.Models.Orders;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Storage.Repositories.Orders.Interfaces;

public interface IServiceOrderItemStatusRepository : IBaseMeasurementRepository<ServiceOrderItemStatus>
{
    Task<bool> AnyOrderItemStatusExistAsync(int companyId);
    Task<string> GetServiceOrderItemStatusTitleAsync(int companyId, WorkStatus workStatus);
    Task<string> GetServiceOrderItemStatusNameAsync(int companyId, WorkStatus workStatus, string statusName);
}
