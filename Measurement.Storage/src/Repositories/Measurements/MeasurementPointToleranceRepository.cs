/*
 * Reads MeasurementPointTolerance rows from the Source query inherited from
 * BaseMeasurementRepository, which is built on a MeasurementDbContext. One method checks company
 * access by following each tolerance's navigation chain up to its client-vendor link. The others
 * filter by a specification or by measurement point ids and return the matches as lists.
 */
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using MeasurementCommon.Domain.Models.Measurements;
using Measurement.Storage.Repositories.Base;
using Microsoft.EntityFrameworkCore;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Sydabex.Core.Lib.Specifications;
using Measurement.Storage.Persistence.Context;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Measurement.Storage.Repositories.Measurements
{
    public class MeasurementPointToleranceRepository : BaseMeasurementRepository<MeasurementPointTolerance>, IMeasurementPointToleranceRepository
    {
        public MeasurementPointToleranceRepository(MeasurementDbContext context): base(context)
        {
        }

        /// <summary>
        /// Returns true when none of the given tolerances belongs to a service order where
        /// companyId is neither the vendor company nor the client company. Ids that match no row
        /// are ignored, so an empty array or unknown ids also yield true.
        /// </summary>
        public async Task<bool> IsMeasurementPointToleranceValidAsync(int companyId, int[] measurementPointToleranceIds)
        {
            return !await Source
                .Where(item => measurementPointToleranceIds.Contains(item.Id))
                .AnyAsync(item => item.MeasurementPoint.MeasurementSet.MeasurementBatch.ServiceOrderItem.ServiceOrder.ClientVendor.VendorCompanyId != companyId &&
                    item.MeasurementPoint.MeasurementSet.MeasurementBatch.ServiceOrderItem.ServiceOrder.ClientVendor.ClientCompanyId != companyId);  
        }

        public async Task<List<MeasurementPointTolerance>> GetMeasurementPointTolerancesAsync(Specification<MeasurementPointTolerance> specification)
        {
            return await Source.Where(specification.ToExpression()).ToListAsync();
        }

        public async Task<List<MeasurementPointTolerance>> GetMeasurementPointTolerancesAsync(int[] measurementPointIds)
        {
            return await Source
                .Where(item => measurementPointIds.Contains(item.MeasurementPointId))
                .ToListAsync();
        }
    }
}
