/*
 * Carries one environment factor entered on the measurement form and turns it into a new
 * MeasurementConditionFactor for a given measurement condition. The name, value and unit are
 * copied as entered, while the calculated flag and the valid range come from EnvironmentFactorUtil
 * based on FactorId.
 */
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Utils;

namespace MeasurementCommon.Service.Descriptors.MeasurementForm;

/// <summary>
/// Hold the environment measurement configurations per measurement individually
/// </summary>
public sealed class UpdateMeasurementConditionFactorDescriptor
{
    public int? MeasurementConditionFactorId { get; set; }

    public EnvironmentFactors FactorId { get; set; }

    public string FactorName { get; set; }

    public decimal? FactorValue { get; set; }

    public string FactorUom { get; set; }

    /// <summary>
    /// MeasurementConditionFactorId is not copied, so the result has no id from the descriptor.
    /// LastModifiedOnUtc is the UTC time of the call, and the default min and max are explicitly
    /// cast to decimal.
    /// </summary>
    public MeasurementConditionFactor Create(int measurementConditionId)
    {
        return new MeasurementConditionFactor
        {
            MeasurementConditionId = measurementConditionId,
            FactorId = FactorId,
            FactorName = FactorName,
            FactorValue = FactorValue,
            LastModifiedOnUtc = DateTime.UtcNow,
            IsCalculated = EnvironmentFactorUtil.IsCalculated(FactorId),
            ValidRangeMin = (decimal)EnvironmentFactorUtil.DefaultMin(FactorId),
            ValidRangeMax = (decimal)EnvironmentFactorUtil.DefaultMax(FactorId),
            FactorUom = FactorUom
        };
    }
}
