/*
 * Stores one tolerance band of a measurement point: minimum, maximum, precision and resolution
 * count, plus raw bounds, formulas, an accuracy class and an EvaluationOrder number. The two
 * Create overloads and Update all copy the computed limits from a Tolerance value. They take the
 * raw bounds as separate arguments, so the caller supplies the computed and raw figures together.
 */
using System;
using Sydabex.Core.Entities;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.ValueObjects;
using Sydabex.Database.Interfaces;

namespace Sydabex.Entities.Measurements;

public class MeasurementPointTolerance : BaseEntity, IDataVersion, ILogDeleted, ILocallyAdded, IUpdatedOnUtc
{
    public string AccuracyClass { get; set; }

    public int EvaluationOrder { get; set; }

    public DateTime UpdatedOnUtc { get; set; }

    public DateTime CreatedOnUtc { get; set; }

    public byte[] DataVersion { get; set; }

    public decimal? Minimum { get; set; }
    public string MinimumFormula { get; set; }
    public decimal? MinimumRaw { get; set; }
    public decimal? Maximum { get; set; }
    public string MaximumFormula { get; set; }
    public decimal? MaximumRaw { get; set; }
    public decimal? Precision { get; set; }
    public string PrecisionFormula { get; set; }
    /// <summary>
    /// Non-nullable, so it is 0 on a new object until Create or Update copies it from the
    /// Tolerance.
    /// </summary>
    public decimal ResolutionCount { get; set; }

    public int MeasurementPointId { get; set; }

    public virtual MeasurementPoint MeasurementPoint { get; set; }

    public bool IsLocallyAdded { get; set; }

    /// <summary>
    /// Links to the point by id alone and leaves the navigation property null. The formula fields
    /// are not set and stay null, and a null tolerance throws NullReferenceException.
    /// </summary>
    public static MeasurementPointTolerance Create(string accuracyClass, int evaluationOrder, int measurementPointId,
        Tolerance tolerance, decimal? minimumRaw, decimal? maximumRaw)
    {
        return new MeasurementPointTolerance
        {
            Minimum = tolerance.Minimum,
            MinimumRaw = minimumRaw,
            Maximum = tolerance.Maximum,
            MaximumRaw = maximumRaw,
            Precision = tolerance.Precision,
            ResolutionCount = tolerance.ResolutionCount,
            MeasurementPointId = measurementPointId,
            AccuracyClass = accuracyClass,
            EvaluationOrder = evaluationOrder
        };
    }

    /// <summary>
    /// Reads measurementPoint.Id when called, so a point that has not been saved yet gives an id of
    /// 0. The navigation property is also set, so the link is resolved when the point is saved.
    /// </summary>
    public static MeasurementPointTolerance Create(string accuracyClass, int evaluationOrder,
        MeasurementPoint measurementPoint, Tolerance tolerance, decimal? minimumRaw, decimal? maximumRaw)
    {
        return new MeasurementPointTolerance
        {
            Minimum = tolerance.Minimum,
            MinimumRaw = minimumRaw,
            Maximum = tolerance.Maximum,
            MaximumRaw = maximumRaw,
            Precision = tolerance.Precision,
            ResolutionCount = tolerance.ResolutionCount,
            MeasurementPointId = measurementPoint.Id,
            MeasurementPoint = measurementPoint,
            AccuracyClass = accuracyClass,
            EvaluationOrder = evaluationOrder
        };
    }

    /// <summary>
    /// Overwrites the same fields the Create overloads set, except MeasurementPointId, so this
    /// method cannot move a tolerance to another point. Formula fields keep their previous values.
    /// </summary>
    public void Update(string accuracyClass, int evaluationOrder, Tolerance tolerance,
        decimal? minimumRaw, decimal? maximumRaw)
    {
        Minimum = tolerance.Minimum;
        MinimumRaw = minimumRaw;
        Maximum = tolerance.Maximum;
        MaximumRaw = maximumRaw;
        Precision = tolerance.Precision;
        ResolutionCount = tolerance.ResolutionCount;
        AccuracyClass = accuracyClass;
        EvaluationOrder = evaluationOrder;
    }

    /// <summary>
    /// Hands the type name to ComposeDeletionInfo on the base class.
    /// </summary>
    public string GetDeleteInfo()
    {
        return ComposeDeletionInfo(nameof(MeasurementPointTolerance));
    }
}
