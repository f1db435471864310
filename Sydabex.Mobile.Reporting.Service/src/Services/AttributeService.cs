/*
 * Builds asset and tool attribute report lists from the injected attribute repository. Each method
 * returns an empty list for an empty id array. Otherwise it loads fallback attribute views for the
 * ids, turns them into asset- or tool-shaped views, and maps those into report models with
 * SydabexMapper.
 */
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Models.Attributes;
using Sydabex.Mobile.Reporting.Service.Services.Interface;
using Sydabex.Mobile.Reporting.Storage.Repositories.Interfaces;
using Sydabex.Report.Datasets;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Reporting.Service.Services
{
    internal sealed class AttributeService : IAttributeService
    {
        private readonly IAttributeRepository _attributeRepository;

        public AttributeService(IAttributeRepository attributeRepository)
        {
            _attributeRepository = attributeRepository;
        }

        public async Task<List<AssetAttributeReport>> GetAssetAttributesAsync(int[] assetIds)
        {
            // An empty id array never reaches the repository; the caller gets a fresh empty list
            // instead.
            if (!assetIds.Any())
            {
                return new List<AssetAttributeReport>();
            }

            var assetAttributes = await _attributeRepository.GetAttributeFallbackViewsByAssetIdsAsync(assetIds);

            var assetAttributeViews = assetAttributes.ToAssetAttributeViews();

            return SydabexMapper.ToModel<List<AssetAttributeReport>>(assetAttributeViews);
        }

        public async Task<List<ToolAttributeReport>> GetToolAttributesAsync(int[] toolIds)
        {
            // Same short-circuit as the asset path, so no query runs for an empty tool id array.
            if (!toolIds.Any())
            {
                return new List<ToolAttributeReport>();
            }

            var assetAttributes = await _attributeRepository.GetAttributeFallbackViewsByToolIdsAsync(toolIds);

            var assetAttributeViews = assetAttributes.ToToolAttributeViews();

            return SydabexMapper.ToModel<List<ToolAttributeReport>>(assetAttributeViews);
        }
    }
}
