/*
 * Runs Entity Framework Core queries over measurement condition factors, filtering by condition,
 * service order item, sandbox flag or measurement batch. Each method builds its query from the
 * base repository's Source. Where a query needs other tables, it joins to Source queries reached
 * through the unit of work. Queries are translated to SQL and run only when awaited. Sandbox
 * lookups return either whole entities or projected view objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MeasurementCommon.Domain.Models.Measurements;
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Measurements.Sandbox;
using MeasurementCommon.Storage.Views;

namespace Measurement.Storage.Repositories.Measurements
{
    public class MeasurementConditionFactorRepository : BaseMeasurementRepository<MeasurementConditionFactor>,
        IMeasurementConditionFactorRepository
    {
        /// <summary>
        /// Used only to reach the condition and measurement repositories' Source queries for joins.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;
        public MeasurementConditionFactorRepository(MeasurementDbContext context, IMeasurementUnitOfWork uow) : base(context)
        {
            _uow = uow;
        }

        public async Task<bool> IsMeasurementFactorsValidAsync(int companyId, int[] measurementFactorIds)
        {
            // Returns true unless some listed factor's condition belongs to a service order whose
            // client-vendor pair has companyId as neither vendor nor client. Unknown ids match no
            // row, so an empty or unmatched array gives true. Example: vendor 3, client 4 and
            // companyId 3 pass, while companyId 9 makes the result false.
            return !await Source.Where(item => measurementFactorIds.Contains(item.Id))
                .Join(
                    _uow.MeasurementConditionRepository.Source,
                    mcf => mcf.MeasurementConditionId,
                    mc => mc.Id,
                    (mcf, mc) => mc)
                .AnyAsync(item => item.ServiceOrderItem.ServiceOrder.ClientVendor.VendorCompanyId != companyId
                                  && item.ServiceOrderItem.ServiceOrder.ClientVendor.ClientCompanyId != companyId);
        }

        public async Task<List<MeasurementConditionFactor>> GetSandboxConditionFactorsAsync(int serviceOrderItemId,
            IEnumerable<EnvironmentFactors> factorIds)
        {
            // An empty factorIds sequence matches nothing and yields an empty list.
            return await Source.Where(item => factorIds.Contains(item.FactorId))
                .Where(item => item.MeasurementCondition.IsSandbox)
                .Where(item => item.MeasurementCondition.ServiceOrderItemId == serviceOrderItemId)
                .ToListAsync();
        }

        public async Task<List<EnvironmentFactors>> GetFactorsAsync(int measurementConditionId)
        {
            // Returns one factor id per row, so duplicates are kept.
            return await Source.Where(item => item.MeasurementConditionId == measurementConditionId)
                .Select(item => item.FactorId)
                .ToListAsync();
        }

        public Task<List<MeasurementConditionFactor>> GetMeasurementConditionFactorsAsync(int[] measurementConditionIds)
        {
            // Returns the EF task directly rather than awaiting it here.
            return Source.Where(item => measurementConditionIds.Contains(item.MeasurementConditionId))
                .ToListAsync();
        }

        public Task<List<ConditionFactorView>> GetSandboxConditionFactorViewsAsync(int serviceOrderItemId,
            IEnumerable<EnvironmentFactors> factors)
        {
            // Uses the same filter as GetSandboxConditionFactorsAsync but projects to a view, so
            // only the listed columns are read.
            return Source.Where(item => item.MeasurementCondition.IsSandbox)
                .Where(item => factors.Contains(item.FactorId))
                .Where(item => item.MeasurementCondition.ServiceOrderItemId == serviceOrderItemId)
                .Select(item => new ConditionFactorView
                {
                    FactorId = item.FactorId,
                    FactorName = item.FactorName,
                    FactorValue = item.FactorValue,
                    IsCalculated = item.IsCalculated,
                    FactorUom = item.FactorUom,
                    Min = item.Min,
                    Max = item.Max,
                    ValidRangeMax = item.ValidRangeMax,
                    ValidRangeMin = item.ValidRangeMin,
                    UpdatedOnUtc = item.UpdatedOnUtc,
                    ValidUom = item.ValidUom,
                    LastModifiedOnUtc = item.LastModifiedOnUtc
                })
                .ToListAsync();
        }

        public async Task<List<SandboxFactorView>> GetSandboxConditionFactorsByBatchAsync(int measurementBatchId)
        {
            // Starts from the batch's measurements and inner-joins each measurement's nullable
            // condition id to its condition, so measurements without a condition drop out. It then
            // joins to the condition's sandbox factors. The result has one row per measurement and
            // factor: two measurements sharing a sandbox condition with three factors give six
            // rows.
            return await (from caseTable in _uow.MeasurementRepository.Source
                where caseTable.MeasurementBatchId == measurementBatchId
                join conditionTable in _uow.MeasurementConditionRepository.Source on caseTable.MeasurementConditionId
                    equals (int?)conditionTable.Id
                join factorTable in _uow.MeasurementConditionFactorRepository.Source on conditionTable.Id equals
                    factorTable.MeasurementConditionId
                where factorTable.MeasurementCondition.IsSandbox
                select new SandboxFactorView
                {
                    // The measurement's Channel is reported as the batch item number.
                    MeasurementBatchItemNumber = caseTable.Channel,
                    FactorId = factorTable.FactorId,
                    FactorUom = factorTable.FactorUom,
                    FactorValue = factorTable.FactorValue,
                    IsCalculated = factorTable.IsCalculated
                }).AsNoTracking().ToListAsync();
        }
    }
}
