/*
 * Reads Measurement rows for one measurement point or one service order and returns them as
 * entities, mapped form views, flat models or the condition model attached to them. Each method is
 * a single query over the base repository's Source and runs as one awaited database call. The two
 * point queries differ in whether channels above the point's ChannelCount are kept and whether
 * rows are ordered. Nothing here writes, and a filter that matches nothing yields an empty list
 * or, for the condition lookup, null.
 */
using AutoMapper.QueryableExtensions;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Measurements;
using Sydabex.Data.Views.Measurements;
using Sydabex.Entities.Measurements;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Measurements
{
    /// <summary>
    /// Reads measurements by point or by service order, with their condition data.
    /// </summary>
    internal sealed class MeasurementRepository : Repository<Measurement>, IMeasurementRepository
    {
        /// <summary>
        /// Passes the context on to the base repository, which supplies Source; the class adds no
        /// fields.
        /// </summary>
        public MeasurementRepository(DatabaseContext context) : base(context)
        {
        }

        /// <summary>
        /// Keeps only channels up to the point's ChannelCount, so rows for channels above a lowered
        /// count are left out. Example: with ChannelCount 2, rows on channels 1, 2 and 3 give only
        /// 1 and 2, in channel order.
        /// </summary>
        public Task<List<Measurement>> GetMeasurementsByPointAsync(int measurementPointId)
        {
            // The ChannelCount check reads the parent point in the same SQL, so no point entity is
            // loaded. Rows that share one channel number have no fixed order among themselves,
            // since channel is the only sort key. A point id that matches nothing gives an empty
            // list.
            return Source.Where(item => item.MeasurementPointId == measurementPointId)
                         .Where(item => item.Channel <= item.MeasurementPoint.ChannelCount)
                         .OrderBy(item => item.Channel)
                         .ToListAsync();
        }

        /// <summary>
        /// Unlike the other form-view queries, this filters on the measurement's own
        /// ServiceOrderItem rather than going through point, set and batch.
        /// </summary>
        public async Task<List<MeasurementFormView>> GetMeasurementFormViewsAsync(int serviceOrderId)
        {
            // The result has no ordering, and its columns are chosen by the mapping configuration
            // that ProjectTo uses. A measurement whose item belongs to another order, or which has
            // no item, is not returned.
            return await Source
                        .Where(item => item.ServiceOrderItem.ServiceOrderId == serviceOrderId)
                        .ProjectTo<MeasurementFormView>()
                        .ToListAsync();
        }

        /// <summary>
        /// Unlike GetMeasurementsByPointAsync, this applies no channel limit and no ordering, so
        /// channels above ChannelCount are included.
        /// </summary>
        public async Task<List<MeasurementModel>> GetMeasurementModelsAsync(int measurementPointId)
        {
            // The Select names each column, so the SQL reads only these fields, and a property
            // added to MeasurementModel stays at its default until it is also assigned here. Rows
            // come back in whatever order the database returns them, and an unknown point id gives
            // an empty list.
            return await Source.Where(item => item.MeasurementPointId == measurementPointId)
                               .Select(m => new MeasurementModel
                               {
                                   Id = m.Id,
                                   UpdatedBy = m.UpdatedBy,
                                   UpdatedOn = m.UpdatedOn,
                                   UpdatedById = m.UpdatedById,
                                   AccuracyClass = m.AccuracyClass,
                                   LabMU = m.LabMU,
                                   MU = m.MU,
                                   CV = m.CV,
                                   CVRaw = m.CVRaw,
                                   CVErrors = m.CVErrors,
                                   CVDecimalPlaces = m.CVDecimalPlaces,
                                   CMC = m.CMC,
                                   CMCComments = m.CMCComments,
                                   CalculatedUncertainty = m.CalculatedUncertainty,
                                   DisplayUncertainty = m.DisplayUncertainty,
                                   UncertaintyBudgetId = m.UncertaintyBudgetId,
                                   Mean = m.Mean,
                                   MeanRaw = m.MeanRaw,
                                   MeanErrors = m.MeanErrors,
                                   MeanDecimalPlaces = m.MeanDecimalPlaces,
                                   Result = m.Result,
                                   Hysteresis = m.Hysteresis,
                                   SD = m.SD,
                                   SDRaw = m.SDRaw,
                                   SDErrors = m.SDErrors,
                                   SDDecimalPlaces = m.SDDecimalPlaces,
                                   Delta = m.Delta,
                                   Range = m.Range,
                                   TUR = m.TUR,
                                   TURRaw = m.TURRaw,
                                   TURErrors = m.TURErrors,
                                   TURDecimalPlaces = m.TURDecimalPlaces,
                                   TAR = m.TAR,
                                   TARRaw = m.TARRaw,
                                   TARErrors = m.TARErrors,
                                   TARDecimalPlaces = m.TARDecimalPlaces,
                                   MinValue = m.MinValue,
                                   MaxValue = m.MaxValue,
                                   Error = m.Error,
                                   GuardBandMin = m.GuardBandMin,
                                   GuardBandMax = m.GuardBandMax,
                                   GuardBandIsValid = m.GuardBandIsValid,
                                   GuardBandResult = m.GuardBandResult,
                                   GuardBandString = m.GuardBandString,
                                   UpdatedOnUtc = m.UpdatedOnUtc,
                                   Values = m.Values,
                                   ValuesErrors = m.ValuesErrors,
                                   ValuesDecimalPlaces = m.ValuesDecimalPlaces,
                                   MeasurementBatchId = m.MeasurementBatchId,
                                   MeasurementPointId = m.MeasurementPointId,
                                   ServiceOrderItemId = m.ServiceOrderItemId,
                                   MeasurementConditionId = m.MeasurementConditionId,
                                   Channel = m.Channel,
                                   TOL = m.TOL,
                                   TOLRaw = m.TOLRaw,
                                   TOLErrors = m.TOLErrors,
                                   TOLDecimalPlaces = m.TOLDecimalPlaces
                               })
                               .ToListAsync();
        }

        /// <summary>
        /// Takes the first measurement of the point that has a condition and returns that condition
        /// with its factors; which row is first is not fixed, since no order is given. Returns null
        /// when no measurement of the point has a condition.
        /// </summary>
        public async Task<MeasurementConditionModel> GetMeasurementToolAndConditionModelAsync(int measurementPointId)
        {
            // Filtering on MeasurementConditionId first means every row that reaches the Select
            // has a condition, so the MeasurementCondition navigation is read without a null case;
            // Sandbox is taken from its IsSandbox flag. The factors are gathered as a nested
            // collection inside the same projection, so a condition with no factors gives an empty
            // list rather than null. Example: if measurement 1 of the point has condition 7 and
            // measurement 2 has condition 9, either condition may come back.
            return await Source
                .Where(item => item.MeasurementPointId == measurementPointId && item.MeasurementConditionId != null)
                .Select(item => new MeasurementConditionModel
                {
                    Id = item.MeasurementCondition.Id,
                    LastModifiedOnUtc = item.MeasurementCondition.LastModifiedOnUtc,
                    Sandbox = item.MeasurementCondition.IsSandbox,
                    MeasurementConditionFactors = item.MeasurementCondition.MeasurementConditionFactors
                        .Select(factor => new MeasurementConditionFactorModel
                        {
                            FactorId = factor.FactorId,
                            Value = factor.FactorValue,
                            UnitOfMeasurement = factor.FactorUom,
                            LastModifiedOnUtc = factor.LastModifiedOnUtc
                        })
                        .ToList()
                })
                .FirstOrDefaultAsync();
        }
    }
}
