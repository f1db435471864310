/*
 * Adds to the base asset attribute repository one lookup that returns attribute views for an
 * asset, given the asset id and a list of attribute strings.
 */
using Sydabex.Core.Lib.Models.Uncertainty;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;
using AssetAttribute = MeasurementCommon.Domain.Models.Attributes.AssetAttribute;

namespace MeasurementCommon.Storage.Repositories.Assets.Interfaces
{
    public interface IAssetAttributeRepository : IBaseMeasurementRepository<AssetAttribute>
    {
        Task<List<AttributeView>> GetAssetFallbackAttributeViewsAsync(int assetId, List<string> attributes);
    }
}
