/*
 * Holds one environmental factor reading for a measurement condition, along with its valid range,
 * units and timestamps. Create fills a new row from the per-factor defaults in
 * EnvironmentFactorUtil. UpdateFactor and ResetValue change the reading, and
 * UpdateLastModifiedOnUtc stamps when it was last taken. IsValueExpired compares that stamp with a
 * live EnvironmentFactor to tell whether the stored reading is older than the source.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Utils;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Sites;
using System;

namespace Sydabex.Entities.Measurements;

public class MeasurementConditionFactor : BaseEntity, IDataVersion,
    ILocallyAdded, IUpdatedOnUtc
{
    public EnvironmentFactors FactorId { get; set; }

    public string FactorName { get; set; }

    public decimal? FactorValue { get; set; }

    public string FactorUom { get; set; }

    public string ValidUom { get; set; }

    public decimal? ValidRangeMin { get; set; }

    public decimal? ValidRangeMax { get; set; }

    public bool IsCalculated { get; set; }

    public DateTime UpdatedOnUtc { get; set; }

    public DateTime CreatedOnUtc { get; set; }

    public DateTime? LastModifiedOnUtc { get; set; }

    public int MeasurementConditionId { get; set; }

    public virtual MeasurementCondition MeasurementCondition { get; set; }

    public byte[] DataVersion { get; set; }

    public bool IsLocallyAdded { get; set; }

    public decimal? Min { get; set; }

    public decimal? Max { get; set; }

    public decimal? Fluctuation { get; set; }

    /// <summary>
    /// Returns true only when the source has a value and was updated after LastModifiedOnUtc.
    /// DateTime &gt; DateTime? is a lifted comparison, so a null LastModifiedOnUtc yields false,
    /// and a factor fresh from Create is never reported expired. Example: a source stamped 10:05
    /// against a stamp of 10:00 gives true, and against null gives false.
    /// </summary>
    public bool IsValueExpired(EnvironmentFactor environmentFactor)
    {
        return environmentFactor is not null && environmentFactor.FactorValue.HasValue && environmentFactor.UpdatedOnUtc > LastModifiedOnUtc;
    }

    public static MeasurementConditionFactor Create(EnvironmentFactors factorId,
        MeasurementCondition mCondition)
    {
        // Sets only the navigation property, so MeasurementConditionId stays 0 and FactorValue
        // stays null until UpdateFactor is called.
        return new MeasurementConditionFactor
        {
            FactorId = factorId,
            MeasurementCondition = mCondition,
            IsCalculated = EnvironmentFactorUtil.IsCalculated(factorId),
            ValidRangeMin = (decimal)EnvironmentFactorUtil.DefaultMin(factorId),
            ValidRangeMax = (decimal)EnvironmentFactorUtil.DefaultMax(factorId),
            FactorUom = EnvironmentFactorUtil.DefaultUom(factorId),
            ValidUom = EnvironmentFactorUtil.DefaultUoms(factorId),
            LastModifiedOnUtc = null
        };
    }

    public void ResetValue()
    {
        FactorValue = null;
    }

    public void ResetId()
    {
        Id = default;
    }

    public void ResetMeasurementConditionId()
    {
        MeasurementConditionId = default;
    }

    public void UpdateLastModifiedOnUtc(DateTime? lastModifiedOnUtc)
    {
        // A null argument is ignored, so this method can move the stamp forward or back but never
        // clear it to null.
        if (lastModifiedOnUtc.HasValue)
        {
            LastModifiedOnUtc = lastModifiedOnUtc;
        }
    }

    public void UpdateFactor(decimal? factorValue, string factorUom)
    {
        FactorValue = factorValue;
        FactorUom = factorUom;
    }
}
