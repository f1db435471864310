/*
 * Declares awaitable template operations: applying a template to an order item with an optional
 * group id, and finding a nullable master template id for a set of asset ids.
 */
using System;
using System.Threading.Tasks;

namespace Sydabex.Services.Services.Orders.Interfaces
{
    public interface IServiceOrderTemplateService
    {
        Task ApplyTemplateAsync(int orderItemId, int? groupId, DateTime clientLocalTime);
        Task<int?> GetAgreementItemMasterTemplateIdAsync(int[] assetIds);
    }
}
