/*
 * Builds a query that turns measurement sets into overlay models three levels deep, with each set
 * holding its points and each point holding its measurements. Each measurement also receives its
 * point's tolerance, resolution and nominal settings, so one measurement model carries everything
 * needed to judge it. The result stays an IQueryable, so the caller can still filter, page or run
 * it, and nothing is read until it is enumerated.
 */
using Sydabex.Core.Lib.Models.Measurements;
using System.Linq;

namespace MeasurementCommon.Storage.Extensions
{
    public static class MeasurementSetOverlayModelExtension
    {
        /// <summary>
        /// The inner ToList calls are part of the expression tree, so the query provider turns them
        /// into nested collections within the same query rather than running them in memory. Set
        /// name and tool type stay on the set level only, and Readings is passed through from each
        /// point unchanged.
        /// </summary>
        public static IQueryable<MeasurementSetOverlayModel> SelectMeasurementSetOverlayModel(this IQueryable<Domain.Models.Measurements.MeasurementSet> query)
        {
            // Set-level values such as UseExpectedValue, AdjustmentThreshold and RequireAdjustment
            // are copied onto every point and measurement, so each nested row can be judged on its
            // own without a reference back to its parent set. Nested rows reach their point and set
            // through their own navigations: SQLite has no APPLY for a reference to the outer row.
            return query.Select(mSet => new MeasurementSetOverlayModel
            {
                MeasurementName = mSet.MeasurementName,
                ToolTypeId = mSet.ToolTypeId,
                MeasurementPoints = mSet.MeasurementPoints.Select(mPoint => new MeasurementPointOverlayModel()
                {
                    UnitOfMeasure = mPoint.UnitOfMeasure,
                    Nominal = mPoint.Nominal,
                    UseExpectedValue = mPoint.MeasurementSet.UseExpectedValue,
                    ExpectedValue = mPoint.ExpectedValue,
                    ParameterName = mPoint.ParameterName,
                    ChannelLogic = mPoint.ChannelsType,
                    ParameterId = mPoint.ParameterId,
                    Readings = mPoint.Readings,
                    Measurements = mPoint.Measurements.Select(m => new MeasurementOverlayModel()
                    {
                        Channel = m.Channel,
                        Values = m.Values,
                        Result = m.Result,
                        MU = m.MU,
                        Mean = m.Mean,
                        SD = m.SD,
                        Range = m.Range,
                        Delta = m.Delta,
                        TUR = m.TUR,
                        TAR = m.TAR,
                        MaxValue = m.MaxValue,
                        MinValue = m.MinValue,
                        Error = m.Error,
                        CV = m.CV,
                        ToleranceMinimum = m.MeasurementPoint.Tolerance.Minimum,
                        ToleranceMaximum = m.MeasurementPoint.Tolerance.Maximum,
                        ToleranceType = m.MeasurementPoint.ToleranceType,
                        SpecificationMode = m.MeasurementPoint.SpecificationMode,
                        ToleranceMode = m.MeasurementPoint.ToleranceMode,
                        ToleranceUnit = m.MeasurementPoint.ToleranceUnit,
                        ResolutionCount = m.MeasurementPoint.Tolerance.ResolutionCount,
                        Resolution = m.MeasurementPoint.Resolution,
                        AdjustmentThreshold = m.MeasurementPoint.MeasurementSet.AdjustmentThreshold,
                        RequireAdjustment = m.MeasurementPoint.MeasurementSet.RequireAdjustment,
                        Nominal = m.MeasurementPoint.Nominal,
                        UseExpectedValue = m.MeasurementPoint.MeasurementSet.UseExpectedValue,
                        ExpectedValue = m.MeasurementPoint.ExpectedValue
                    }).ToList()
                }).ToList()
            });
        }
    }
}
