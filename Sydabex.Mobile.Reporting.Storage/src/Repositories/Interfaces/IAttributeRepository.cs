/*
 * Declares batch lookups of attribute fallback views, one keyed by an array of asset ids and one
 * by an array of tool ids, each returning a list.
 */
using Sydabex.Core.Lib.Models.Attributes;
using Sydabex.Mobile.Reporting.Domain.Models.Reports;
using Sydabex.Mobile.Reporting.Storage.Persistance.Context;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Mobile.Reporting.Storage.Repositories;

namespace Sydabex.Mobile.Reporting.Storage.Repositories.Interfaces
{
    public interface IAttributeRepository
    {
        Task<List<AttributeFallbackView>> GetAttributeFallbackViewsByAssetIdsAsync(int[] assetIds);
        Task<List<AttributeFallbackView>> GetAttributeFallbackViewsByToolIdsAsync(int[] toolIds);
    }
}
