/*
 * Reads specification data for the apply-specification workflow as flat ApplySpecificationView
 * rows, with the projection done inside the Entity Framework Core query. One path builds rows from
 * a standard's specifications, limited to standard groups owned by the client, vendor or asset
 * company or by company id 1. The other path reads measurement points already recorded in a batch,
 * through the unit of work's MeasurementPointRepository, and maps them into the same view shape.
 * Both paths return their lists asynchronously and write nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Domain.Models.Standards;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Standards.Interfaces;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
namespace Measurement.Storage.Repositories.Standards
{
    /// <summary>
    /// Combines the base repository's Source for specifications with other repositories reached
    /// through the unit of work.
    /// </summary>
    public class SpecificationRepository : BaseMeasurementRepository<Specification>, ISpecificationRepository
    {
        /// <summary>
        /// Used only to reach MeasurementPointRepository, so previously applied points can be
        /// queried with the same view type.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;

        /// <summary>
        /// The context goes to the base repository; the unit of work is kept for the measurement
        /// point query.
        /// </summary>
        public SpecificationRepository(MeasurementDbContext context, IMeasurementUnitOfWork uow) : base(context)
        {
            _uow = uow;
        }
        /// <summary>
        /// Returns every specification of the standard whose standard group belongs to one of the
        /// three given companies or to company id 1, sorted by DisplayOrder. The company checks are
        /// OR'd, so passing the same id twice changes nothing, and a standard with no matching
        /// group gives an empty list. Because the result is a Select projection, no entities are
        /// tracked.
        /// </summary>
        public async Task<List<ApplySpecificationView>> GetApplySpecificationViewsAsync(int standardId, int vendorCompanyId, int clientCompanyId, int assetCompanyId)
        {
            // Tolerance minimum, maximum, precision and resolution count come from the
            // specification's Tolerance value, while their formula strings come from separate
            // columns on the specification. Each row's nested tolerance list is sorted by
            // EvaluationOrder within the projection, separately from the outer DisplayOrder sort.
            return await Source.Where(item => item.StandardId == standardId)
                .Where(item => item.Standard.StandardGroup.CompanyId == clientCompanyId || item.Standard.StandardGroup.CompanyId == vendorCompanyId || item.Standard.StandardGroup.CompanyId == assetCompanyId || item.Standard.StandardGroup.CompanyId == 1)
                .Select(item => new ApplySpecificationView
                {
                    SpecificationType = SelectSpecificationType.Specification,
                    SpecificationId = item.Id,
                    FunctionName = item.FunctionName,
                    ParameterName = item.Parameter.ParameterName,
                    UnitOfMeasure = item.Parameter.UnitOfMeasure,
                    SpecificationName = item.SpecificationName,
                    RangeMin = item.RangeMin,
                    RangeMinString = item.RangeMinString,
                    RangeMinFormula = item.RangeMinFormula,
                    RangeMax = item.RangeMax,
                    RangeMaxString = item.RangeMaxString,
                    RangeMaxFormula = item.RangeMaxFormula,
                    IsRangeEndInclusive = item.IsRangeEndInclusive,
                    ToleranceMinimum = item.Tolerance.Minimum,
                    ToleranceMinimumFormula = item.MinimumFormula,
                    ToleranceMaximum = item.Tolerance.Maximum,
                    ToleranceMaximumFormula = item.MaximumFormula,
                    Resolution = item.Resolution,
                    ResolutionFormula = item.ResolutionFormula,
                    ResolutionCount = item.Tolerance.ResolutionCount,
                    Precision = item.Tolerance.Precision,
                    PrecisionFormula = item.PrecisionFormula,
                    PrecisionType = item.PrecisionType,
                    ToleranceType = item.ToleranceType,
                    ToleranceMode = item.ToleranceMode,
                    ToleranceUnit = item.ToleranceUnit,
                    SpecificationMode = item.SpecificationMode,
                    DisplayOrder = item.DisplayOrder,
                    ToolTypeId = item.Parameter.ToolTypeId,
                    ConversionMultiplier = item.Parameter.ConversionScaleFactor,
                    ParameterId = item.ParameterId,
                    DisplayFormat = item.Parameter.DisplayFormat,
                    AsPercentOfRange = item.AsPercentOfRange,
                    IsMultiTolerance = item.IsMultiTolerance,
                    ApplySpecificationToleranceViews = item.SpecificationTolerances.Select(specificationTolerance => new ApplySpecificationToleranceView
                    {
                        Precision = specificationTolerance.Tolerance.Precision,
                        PrecisionFormula = specificationTolerance.PrecisionFormula,
                        ResolutionCount = specificationTolerance.Tolerance.ResolutionCount,
                        ToleranceMaximum = specificationTolerance.Tolerance.Maximum,
                        ToleranceMinimum = specificationTolerance.Tolerance.Minimum,
                        ToleranceMaximumFormula = specificationTolerance.MaximumFormula,
                        ToleranceMinimumFormula = specificationTolerance.MinimumFormula,
                        AccuracyClass = specificationTolerance.AccuracyClass,
                        EvaluationOrder = specificationTolerance.EvaluationOrder,
                        SpecificationId = specificationTolerance.SpecificationId,
                        SpecificationToleranceId = specificationTolerance.Id
                    })
                    .OrderBy(specificationTolerance => specificationTolerance.EvaluationOrder)
                    .ToList()
                })
                .OrderBy(item => item.DisplayOrder)
                .ToListAsync();
        }

        /// <summary>
        /// Rebuilds view rows from measurement points in one batch, keeping only points whose
        /// service order has VendorId equal to clientVendorId. The rows get SpecificationType
        /// MeasurementPoint and SpecificationId 0, so they cannot be traced back to a
        /// specification. Nominal is filled only here, and the formula, range string, tolerance
        /// mode and tolerance unit fields keep their defaults. No ordering is applied, so the rows
        /// come back in whatever order the database returns them.
        /// </summary>
        public async Task<List<ApplySpecificationView>> GetPreviousAppliedSpecificationViewsAsync(int measurementBatchId, int clientVendorId)
        {
            // When a point has neither RangeMin nor RangeMax, RangeMax takes the Nominal value.
            // For example, Nominal 5 with no range gives RangeMin null and RangeMax 5, while a
            // point with RangeMin 2 and no RangeMax keeps RangeMax null. The nested tolerance
            // views leave SpecificationId and the formula fields unset and are sorted by
            // EvaluationOrder.
            return await _uow.MeasurementPointRepository.Source.Where(item => item.MeasurementSet.MeasurementBatchId == measurementBatchId)
                .Where(item => item.MeasurementSet.MeasurementBatch.ServiceOrderItem.ServiceOrder.VendorId == clientVendorId)
                .Select(item => new ApplySpecificationView
                {
                    SpecificationType = SelectSpecificationType.MeasurementPoint,
                    SpecificationId = 0,
                    SpecificationName = item.SpecificationName,

                    FunctionName = item.MeasurementSet.MeasurementName,
                    ToolTypeId = item.MeasurementSet.ToolTypeId,
                    RangeMax = item.RangeMin == null && item.RangeMax == null ? item.Nominal : item.RangeMax,
                    Nominal = item.Nominal,
                    RangeMin = item.RangeMin,
                    DisplayOrder = item.DisplayOrder,
                    ToleranceType = item.ToleranceType,
                    DisplayFormat = item.DisplayFormat,
                    ToleranceMinimum = item.Tolerance.Minimum,
                    ToleranceMaximum = item.Tolerance.Maximum,
                    Resolution = item.Resolution,
                    ResolutionCount = item.Tolerance.ResolutionCount,
                    ConversionMultiplier = item.ConversionMultiplier,
                    ParameterId = item.ParameterId,
                    ParameterName = item.ParameterName,
                    Precision = item.Tolerance.Precision,
                    PrecisionType = item.PrecisionType,
                    UnitOfMeasure = item.UnitOfMeasure,
                    IsMultiTolerance = item.IsMultiTolerance,
                    ApplySpecificationToleranceViews = item.MeasurementPointTolerances.Select(specificationTolerance => new ApplySpecificationToleranceView
                    {
                        Precision = specificationTolerance.Tolerance.Precision,
                        ResolutionCount = specificationTolerance.Tolerance.ResolutionCount,
                        ToleranceMaximum = specificationTolerance.Tolerance.Maximum,
                        ToleranceMinimum = specificationTolerance.Tolerance.Minimum,
                        AccuracyClass = specificationTolerance.AccuracyClass,
                        EvaluationOrder = specificationTolerance.EvaluationOrder,
                        SpecificationToleranceId = specificationTolerance.Id
                    })
                    .OrderBy(specificationTolerance => specificationTolerance.EvaluationOrder)
                    .ToList()
                })
                .ToListAsync();
        }
    }
}
