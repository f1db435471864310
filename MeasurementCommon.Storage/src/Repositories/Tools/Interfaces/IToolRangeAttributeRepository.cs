/*
 * Declares a single fallback attribute lookup for a tool range, taking the range id and the
 * attribute names to resolve, on top of the base ToolRangeAttribute repository.
 */
using MeasurementCommon.Domain.Models.Tools;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Sydabex.Core.Lib.Models.Uncertainty;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Repositories.Tools.Interfaces
{
    public interface IToolRangeAttributeRepository : IBaseMeasurementRepository<ToolRangeAttribute>
    {
        Task<List<AttributeView>> GetToolRangeFallbackAttributeViewsAsync(int toolRangeId, List<string> attributes);       
    }
}
