/*
 * Contract for assigning assets to a client vendor; providerSiteId defaults to null when omitted.
 */
namespace ServiceOrderCommon.Service.Services.Assets.Interfaces;

public interface IAssetAggregateService
{
    Task TryAssignAssetsToVendorAsync(int[] assetIds, int clientVendorId, int? providerSiteId = null);
}
