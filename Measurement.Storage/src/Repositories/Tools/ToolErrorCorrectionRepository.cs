/*
 * Reads error-correction points (Input/Output pairs) for a tool range from the Entity Framework
 * source inherited from the base repository, and projects each point into an ErrorCorrectionRule.
 * Most queries return points only when the owning range has UseToolErrorCorrection set. The
 * single-argument list overload ignores that flag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MeasurementCommon.Domain.Models.Tools;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Tools.Interfaces;
using Sydabex.Core.Lib.Measurements.ErrorCorrection;
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;
using Microsoft.EntityFrameworkCore;

namespace Measurement.Storage.Repositories.Tools;

public class ToolErrorCorrectionRepository
    : BaseMeasurementRepository<ToolErrorCorrection>, IToolErrorCorrectionRepository
{
    public ToolErrorCorrectionRepository(MeasurementDbContext context)
        : base(context)
    {
        
    }
    
    /// <summary>
    /// Returns every point strictly between min and max, plus the nearest point at or below min and
    /// the nearest point at or above max, where such points exist. Example: points at 0, 5, 10, 15
    /// and 20 with min 6 and max 12 give 5, 10 and 15. With min = max = 10, both edge queries pick
    /// 10 and Union keeps it once.
    /// </summary>
    public async Task<List<ErrorCorrectionRule>> GetCorrectionRulesAsync(int toolRangeId, double readingValueMax, double readingValueMin)
    {
        // Descending order with Take(1) keeps only the closest point not above the minimum. The
        // query is empty when no point lies at or below it.
        var listLessReading = Source
            .Where(item => item.ToolRangeId == toolRangeId)
            .Where(item => item.ToolRange.UseToolErrorCorrection)
            .Where(item => item.Input <= readingValueMin)
            .OrderByDescending(item => item.Input)
            .Take(1);

        var listMoreReading = Source
            .Where(item => item.ToolRangeId == toolRangeId)
            .Where(item => item.ToolRange.UseToolErrorCorrection)
            .Where(item => item.Input >= readingValueMax)
            .OrderBy(item => item.Input)
            .Take(1);

        var listInnerReading = Source
            .Where(item => item.ToolRangeId == toolRangeId)
            .Where(item => item.ToolRange.UseToolErrorCorrection)
            .Where(item => item.Input < readingValueMax)
            .Where(item => item.Input > readingValueMin);

        return await listLessReading.Union(listInnerReading).Union(listMoreReading).Distinct()
            .Select(item => new ErrorCorrectionRule
            {
                Input = item.Input,
                Output = item.Output,
            }).ToListAsync();
    }

    /// <summary>
    /// This overload does not check UseToolErrorCorrection, so points come back even when
    /// correction is switched off for the range.
    /// </summary>
    public async Task<List<ErrorCorrectionRule>> GetCorrectionRulesAsync(int toolRangeId)
    {
        return await Source.Where(item => item.ToolRangeId == toolRangeId)
            .Select(item => new ErrorCorrectionRule
            {
                Input = item.Input,
                Output = item.Output,
            }).ToListAsync();
    }

    /// <summary>
    /// No ordering is applied, so the database decides which point comes back when several exist.
    /// The result is default when nothing matches or correction is off.
    /// </summary>
    public async Task<ErrorCorrectionRule> GetSingleCorrectionRuleAsync(int toolRangeId)
    {
        return await Source
            .Where(item => item.ToolRangeId == toolRangeId)
            .Where(item => item.ToolRange.UseToolErrorCorrection)
            .Select(item => new ErrorCorrectionRule
            {
                Input = item.Input,
                Output = item.Output,
            }).FirstOrDefaultAsync();
    }

    public async Task<int> GetRulesCountAsync(int toolRangeId)
    {
        return await Source
            .Where(item => item.ToolRangeId == toolRangeId)
            .Where(item => item.ToolRange.UseToolErrorCorrection)
            .CountAsync();
    }
}
