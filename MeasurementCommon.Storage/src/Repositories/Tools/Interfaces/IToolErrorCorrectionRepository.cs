/*
 * Declares lookups of ErrorCorrectionRule objects for a tool range on top of the base
 * ToolErrorCorrection repository. Callers can fetch all rules, only those within reading bounds, a
 * single rule, or just the count.
 */
using MeasurementCommon.Domain.Models.Tools;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Sydabex.Core.Lib.Measurements.ErrorCorrection;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Repositories.Tools.Interfaces
{
    public interface IToolErrorCorrectionRepository : IBaseMeasurementRepository<ToolErrorCorrection>
    {
        /// <summary>
        /// The upper bound comes before the lower one, and both are double, so swapped arguments
        /// still compile.
        /// </summary>
        Task<List<ErrorCorrectionRule>> GetCorrectionRulesAsync(int toolRangeId, double readingValueMax, double readingValueMin);
        Task<List<ErrorCorrectionRule>> GetCorrectionRulesAsync(int toolRangeId);
        Task<ErrorCorrectionRule> GetSingleCorrectionRuleAsync(int toolRangeId) ; 
        Task<int> GetRulesCountAsync(int toolRangeId);
    }
}
