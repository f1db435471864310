/*
 * Adds to the shared int-keyed repository for ServiceOrderItemStatus a company-wide existence
 * check and string lookups keyed by company id and WorkStatus. One of those lookups also takes a
 * status name, and another overload takes a Specification instead.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Specifications;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Orders.Interfaces
{
    public interface IServiceOrderItemStatusRepository : IBaseOrderRepository<ServiceOrderItemStatus>
    {
        Task<bool> AnyOrderItemStatusExistAsync(int companyId);

        Task<string> GetServiceOrderItemStatusTitleAsync(
            int companyId, WorkStatus workStatus);

        Task<string> GetServiceOrderItemStatusNameAsync(
            int companyId, WorkStatus workStatus, string statusName);

        Task<string> GetServiceOrderItemStatusNameAsync(Specification<ServiceOrderItemStatus> specification);
    }
}
