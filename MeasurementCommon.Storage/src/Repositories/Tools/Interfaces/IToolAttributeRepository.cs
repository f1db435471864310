/*
 * Declares fallback attribute lookups for tools on top of the base ToolAttribute repository. Each
 * member takes the list of attribute names to resolve. Lookups are by one tool id, by several tool
 * ids, or by a measurement tool id.
 */
using MeasurementCommon.Domain.Models.Tools;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Sydabex.Core.Lib.Models.Attributes.ToolAttributes;
using Sydabex.Core.Lib.Models.Uncertainty;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Repositories.Tools.Interfaces
{
    public interface IToolAttributeRepository : IBaseMeasurementRepository<ToolAttribute>
    {
        Task<List<AttributeView>> GetToolFallbackAttributeViewsAsync(int toolId, List<string> attributes);
        /// <summary>
        /// The batch overload returns ToolAttributeView elements, while the single-tool form
        /// returns AttributeView.
        /// </summary>
        Task<List<ToolAttributeView>> GetToolFallbackAttributeViewsAsync(int[] toolIds, List<string> attributes);
        Task<List<AttributeView>> GetToolFallbackAttributeViewsByMeasurementToolAsync(int measurementToolId, List<string> attributes);
    }
}
