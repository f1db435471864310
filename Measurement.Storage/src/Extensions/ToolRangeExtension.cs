/*
 * Flattens a query over tool ranges into ToolRangeAccuracyFieldsView rows, which gather everything
 * a range carries about accuracy in one flat shape. Values come from the range itself, from its
 * Tolerance member and from the related Tool.
 */
using System.Linq;
using MeasurementCommon.Domain.Models.Tools;
using Sydabex.Core.Shared.Measurements.ToolRange;

namespace Measurement.Storage.Extensions
{
    internal static class ToolRangeExtension
    {
        public static IQueryable<ToolRangeAccuracyFieldsView> SelectAccuracyFieldsView(this IQueryable<ToolRange> query)
        {
            // Several fields are renamed: Id becomes ToolRangeId, Resolution becomes
            // ToolResolution, RangeMode becomes ToolRangeMode and UseToolErrorCorrection becomes
            // UseErrorCorrection. Tolerance values get a Tool prefix. ToolApplicationMode is read
            // through the Tool navigation, so a translating provider joins to the tool rather than
            // needing it already loaded.
            return query.Select(item => new ToolRangeAccuracyFieldsView
            {
                ToolRangeId = item.Id,
                ToolId = item.ToolId,
                ToolApplicationMode = item.Tool.ToolApplicationMode,
                ToolResolution = item.Resolution,
                ToolResolutionCount = item.Tolerance.ResolutionCount,
                ToolToleranceMax = item.Tolerance.Maximum,
                ToolToleranceMaxFormula = item.ToleranceMaxFormula,
                ToolToleranceMin = item.Tolerance.Minimum,
                ToolToleranceMinFormula = item.ToleranceMinFormula,
                ToolPrecision = item.Tolerance.Precision,
                ToolPrecisionFormula = item.PrecisionFormula,
                ToolToleranceType = item.ToleranceType,
                ToolToleranceMode = item.ToleranceMode,
                ToolToleranceUnit = item.ToleranceUnit,
                TransformationType = item.TransformationType,
                ToolUncertainty = item.Uncertainty,
                ReferenceValue = item.ReferenceValue,
                ToolRangeMode = item.RangeMode,
                ToolRangeMin = item.RangeMin,
                ToolRangeMax = item.RangeMax,
                IsRangeEndInclusive = item.IsRangeEndInclusive,
                IsSelectable = item.IsSelectable,
                UseErrorCorrection = item.UseToolErrorCorrection,
                ParameterId = item.ParameterId
            });
        }
    }
}
