/*
 * Reads measurement points either as one point by Id or as all points of a service order. The
 * results come back as the tracked entity, hand-built view objects or AutoMapper projections. The
 * entity and form-view reads use the base repository's Source. The errors and related views query
 * through the unit of work's MeasurementPointRepository, and the not-taken view is read with raw
 * SQL through the unit of work. The single-point LINQ reads return null when no point has the
 * given Id.
 */
using AutoMapper.QueryableExtensions;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Helpers;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Entities.Measurements;
using Sydabex.Data.Repositories.Interfaces.Measurements;
using Sydabex.Data.Views.Measurements;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;
using Sydabex.Core.Shared.Models.Measurements;

namespace Sydabex.Data.Repositories.Measurements
{
    using Microsoft.Data.Sqlite;

    /// <summary>
    /// The context goes to the base repository, which exposes Source. The unit of work is kept
    /// separately because several reads go through it rather than through Source.
    /// </summary>
    internal sealed class MeasurementPointRepository : Repository<MeasurementPoint>, IMeasurementPointRepository
    {
        /// <summary>
        /// The unit of work, assigned once in the constructor. It is used by the errors view, the
        /// related view and the raw SQL not-taken read.
        /// </summary>
        private readonly IUnitOfWork _uow;

        public MeasurementPointRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
        {
            _uow = uow;
        }

        public async Task<MeasurementPoint> GetMeasurementPointAsync(int measurementPointId)
        {
            // Returns the MeasurementPoint entity with its own columns, or null when no row has
            // this Id. No Include is applied, so navigation properties are not loaded by this
            // query.
            return await Source.Where(item => item.Id == measurementPointId).FirstOrDefaultAsync();
        }

        public Task<MeasurementPointErrorsView> GetMeasurementPointErrorsViewAsync(int pointId)
        {
            // The Select is translated into the query, so only these twelve members are read for
            // the point. The result is null when no point has this Id.
            return _uow.MeasurementPointRepository.Source
                        .Where(item => item.Id == pointId)
                        .Select(measurementPoint => new MeasurementPointErrorsView
                        {
                            Nominal = measurementPoint.Nominal,
                            NominalErrors = measurementPoint.NominalErrors,
                            ExpectedValue = measurementPoint.ExpectedValue,
                            ExpectedValueRaw = measurementPoint.ExpectedValueRaw,
                            ExpectedValueDecimalPlaces = measurementPoint.ExpectedValueDecimalPlaces,
                            BaseValue = measurementPoint.BaseValue,
                            TestValue = measurementPoint.TestValue,
                            ToleranceMinimum = measurementPoint.ToleranceMinimum,
                            ToleranceMaximum = measurementPoint.ToleranceMaximum,
                            ToleranceDecimalPlaces = measurementPoint.ToleranceDecimalPlaces,
                            ToleranceErrors = measurementPoint.ToleranceErrors,

                            UnitOfMeasure = measurementPoint.UnitOfMeasure
                        })
                        .FirstOrDefaultAsync();
        }

        public Task<MeasurementPointRelatedView> GetMeasurementPointRelatedViewAsync(int pointId)
        {
            // Builds a wider view of one point inside the query. Besides the point's own columns,
            // it reaches MeasurementSet for MeasurementSetId, MeasurementBatch for
            // ServiceOrderItemId and ServiceOrderItem for CompletedOn, so the database joins along
            // that chain. Two members are renamed on the way: MeasurementNotTakenResult becomes
            // NotTakenResult and MeasurementNotTakenReason becomes NotTakenReason. The result is
            // null when no point has this Id.
            return _uow.MeasurementPointRepository.Source
                        .Where(item => item.Id == pointId)
                        .Select(measurementPoint => new MeasurementPointRelatedView
                        {
                            Id = measurementPoint.Id,
                            Nominal = measurementPoint.Nominal,
                            NominalErrors = measurementPoint.NominalErrors,
                            DecimalPlaces = measurementPoint.DecimalPlaces,
                            ParameterId = measurementPoint.ParameterId,
                            ToleranceMinimum = measurementPoint.ToleranceMinimum,
                            ToleranceMaximum = measurementPoint.ToleranceMaximum,
                            ToleranceDecimalPlaces = measurementPoint.ToleranceDecimalPlaces,
                            ToleranceErrors = measurementPoint.ToleranceErrors,
                            Resolution = measurementPoint.Resolution,
                            ResolutionCount = measurementPoint.ResolutionCount,
                            Precision = measurementPoint.Precision,
                            SpecificationName = measurementPoint.SpecificationName,
                            UnitOfMeasure = measurementPoint.UnitOfMeasure,
                            ToleranceType = measurementPoint.ToleranceType,
                            ToleranceUnit = measurementPoint.ToleranceUnit,
                            ToleranceMode = measurementPoint.ToleranceMode,
                            ExpectedValue = measurementPoint.ExpectedValue,
                            ExpectedValueRaw = measurementPoint.ExpectedValueRaw,
                            BaseValue = measurementPoint.BaseValue,
                            TestValue = measurementPoint.TestValue,
                            ExpectedValueDecimalPlaces = measurementPoint.ExpectedValueDecimalPlaces,
                            PrecisionType = measurementPoint.PrecisionType,
                            Readings = measurementPoint.Readings,
                            IsForeign = measurementPoint.IsForeign,
                            ChannelCount = measurementPoint.ChannelCount,
                            MeasurementSetId = measurementPoint.MeasurementSet.Id,
                            ServiceOrderItemId = measurementPoint.MeasurementSet.MeasurementBatch.ServiceOrderItemId,
                            IsMultiTolerance = measurementPoint.IsMultiTolerance,
                            MeasurementPointType = measurementPoint.MeasurementPointType,
                            MeasurementToolId = measurementPoint.MeasurementToolId,
                            ToolSecondaryRangeSelected = measurementPoint.ToolSecondaryRangeSelected,
                            MeasurementAdditionalToolId = measurementPoint.MeasurementAdditionalToolId,
                            ToolRangeSelected = measurementPoint.ToolRangeSelected,
                            IsToolRangesAvailable = measurementPoint.IsToolRangesAvailable,
                            ChannelsType = measurementPoint.ChannelsType,
                            IsSecondaryToolRangesAvailable = measurementPoint.IsSecondaryToolRangesAvailable,
                            HideFromCertificate = measurementPoint.HideFromCertificate,
                            NotTakenResult = measurementPoint.MeasurementNotTakenResult,
                            NotTakenReason = measurementPoint.MeasurementNotTakenReason,
                            HysteresisPoint = measurementPoint.HysteresisPoint,
                            LinkedMeasurementPointId = measurementPoint.LinkedMeasurementPointId,
                            DisplayOrder = measurementPoint.DisplayOrder,
                            CompletedOn = measurementPoint.MeasurementSet.MeasurementBatch.ServiceOrderItem.CompletedOn
                        })
                        .FirstOrDefaultAsync();
        }

        public async Task<MeasurementNotTakenView> GetMeasurementNotTakenViewAsync(int measurementPointId)
        {
            // Reads only the three not-taken columns with SQL sent through the unit of work. The
            // id is bound as the SQLite parameter @MeasurementPointId rather than placed in the
            // text, so that name must match the one in the WHERE clause. Each column is aliased to
            // its own name.
            return await _uow.QueryFirstAsync<MeasurementNotTakenView>(@"SELECT
mPoint.MeasurementNotTakenResult AS MeasurementNotTakenResult,
mPoint.HideFromCertificate AS HideFromCertificate,
mPoint.MeasurementNotTakenReason AS MeasurementNotTakenReason

FROM MeasurementPoint AS mPoint

WHERE
Id = @MeasurementPointId",
                                                                   new SqliteParameter("@MeasurementPointId", measurementPointId));
        }

        public async Task<List<MeasurementPointFormView>> GetMeasurementPointFormViewsAsync(int serviceOrderId)
        {
            // Collects every point under any item of the given service order by walking set, batch
            // and item to ServiceOrderId. ProjectTo turns the AutoMapper mapping for
            // MeasurementPointFormView into the query's select, so only mapped columns are
            // fetched. An unknown service order gives an empty list, not null.
            return await Source
                        .Where(item => item.MeasurementSet.MeasurementBatch.ServiceOrderItem.ServiceOrderId == serviceOrderId)
                        .ProjectTo<MeasurementPointFormView>()
                        .ToListAsync();
        }
    }
}
