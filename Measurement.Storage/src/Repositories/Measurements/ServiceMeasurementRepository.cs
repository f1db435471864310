/*
 * Reads the service-capability settings that configure an order item's measurements for one batch
 * type, As Found or As Left, using raw SQL run through the measurement unit of work. Both queries
 * start from the item's ServiceOrderItemTask rows, follow them to their service tasks and those
 * tasks' service levels, and then reach every ServiceMeasurement in the level's service group.
 * Each query then keeps only the measurements flagged for the requested batch. The settings query
 * also joins each measurement's service parameters, while the conversions query reads only
 * measurement columns. The two methods share no state beyond the unit of work and can be called in
 * any order.
 */
using MeasurementCommon.Domain.Models.ServiceCapabilities;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.Measurements.Init;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;

namespace Measurement.Storage.Repositories.Measurements
{
    /// <summary>
    /// Combines the base repository over ServiceMeasurement, which is built on the database
    /// context, with two read-only view queries that run through the unit of work instead of that
    /// context.
    /// </summary>
    public class ServiceMeasurementRepository : BaseMeasurementRepository<ServiceMeasurement>, IServiceMeasurementRepository
    {
        /// <summary>
        /// Used only to run the raw SQL of the two view queries below; the constructor stores it
        /// without a null check.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;

        /// <summary>
        /// The context goes straight to the base class, and the unit of work is kept in _uow for
        /// this class's own queries.
        /// </summary>
        public ServiceMeasurementRepository(IMeasurementUnitOfWork uow,
            MeasurementDbContext context)
            : base(context)
        {
            _uow = uow;
        }

        /// <summary>
        /// Contains all data need to set up measurements
        /// related to a specific serviceOrderItem
        /// </summary>
        /// <param name="serviceOrderItemId"></param>
        /// <returns></returns>
        public async Task<List<ServiceMeasurementSettingsView>> GetServiceMeasurementViewsAsync(int serviceOrderItemId, MeasurementBatchType batchType)
        {
            // DISTINCT collapses duplicate rows that arise when several tasks of the item share
            // one service level or group. Rows differ whenever any selected column differs, so a
            // measurement reached through two service options or levels comes back once per
            // combination.
            var sql = @"SELECT DISTINCT
        serviceTask.ServiceOptionId as ServiceOptionId,
        serviceLevel.Id as ServiceLevelId,
        serviceTask.Availability as Availability,
        serviceMeasurement.MinInSpec as MinInSpec,
        serviceMeasurement.MaxInSpec as MaxInSpec,
        serviceParameter.Id as ServiceParameterId,
        serviceMeasurement.Id as ServiceMeasurementId,
        null as ExcelFormName,
        serviceMeasurement.MeasurementPointCount as MeasurementPointCount,
        serviceMeasurement.ReadingCount as ReadingCount,
        serviceMeasurement.MultiChannelLogic as MultiChannelLogic,
        serviceMeasurement.IsAsLeft as IsAsLeft,
        serviceMeasurement.IsAsFound as IsAsFound,
        serviceMeasurement.DefaultParameterId as DefaultParameterId,
        serviceMeasurement.MeasurementName as MeasurementName,
        serviceMeasurement.MeasurementPointsNames as MeasurementPointsNames,
        serviceMeasurement.IsAccredited as IsAccredited,
        serviceMeasurement.BackgroundColor as BackgroundColor,
        serviceMeasurement.AllowManualPassFail as AllowManualPassFail,

        serviceMeasurement.UseExpectedValue as UseExpectedValue,
        serviceMeasurement.UseBaseValue as UseBaseValue,
        serviceMeasurement.SetExpectedValueFromTool as SetExpectedValueFromTool,
        serviceMeasurement.CustomFieldsDescription as CustomFieldsDescription,
        serviceMeasurement.DisplayPassFailSelector as AllowCustomFieldPassFail,
        serviceMeasurement.GuardBandLogic as GuardBandLogic,

        serviceMeasurement.UseGuardBand as UseGuardBand,
        serviceMeasurement.IsPrimaryToolEnabled as IsPrimaryToolEnabled,
        serviceMeasurement.IsSecondaryToolEnabled as IsSecondaryToolEnabled,
        serviceMeasurement.IsReagentEnabled as IsReagentEnabled,
        serviceMeasurement.IsManualEntryProhibited as IsManualEntryProhibited,
        serviceMeasurement.ToolTypeId as ToolTypeId,
        serviceMeasurement.DisplayOrder as DisplayOrder,
        serviceMeasurement.EnvironmentMask as EnvironmentMask,
        serviceMeasurement.EnvironmentMaskFluctuation as EnvironmentMaskFluctuation,
        serviceMeasurement.TrackEnvironmentConditionsSeparately as TrackEnvironmentConditionsSeparately,
        serviceMeasurement.DisplayMeasurementError as DisplayMeasurementError,
        serviceMeasurement.DisplaySelectedSpecification as DisplaySelectedSpecification,
        serviceMeasurement.DisplayAmbiguousPassFail as DisplayAmbiguousPassFail,
        serviceMeasurement.RequireAdjustment as RequireAdjustment,
        serviceMeasurement.DisplayMean as DisplayMean,
        serviceMeasurement.DisplayMin as DisplayMin,
        serviceMeasurement.DisplayMax as DisplayMax,
        serviceMeasurement.SdInSpec as SdInSpec,
        serviceMeasurement.MeanInSpec as MeanInSpec,
        serviceMeasurement.CvInSpec as CvInSpec,
        serviceMeasurement.DisplayCv as DisplayCv,
        serviceMeasurement.DisplaySd as DisplaySd,
        serviceMeasurement.DisplayTar as DisplayTar,
        serviceMeasurement.DisplayTur as DisplayTur,
        serviceMeasurement.DisplayMu as DisplayMu,
        serviceMeasurement.DisplayCmc as DisplayCmc,
        serviceMeasurement.DisplayTol as DisplayTol,
        serviceMeasurement.DisplayRange as DisplayRange,
        serviceMeasurement.DisplayDelta as DisplayDelta,
        serviceMeasurement.RangeInSpec as RangeInSpec,
        serviceMeasurement.DeltaInSpec as DeltaInSpec,
        serviceMeasurement.TechniqueId as TechniqueId,
        serviceMeasurement.DecimalPlacesValue as DecimalPlacesValue,
        serviceMeasurement.SignificantFigures as SignificantFigures,
        serviceMeasurement.DecimalPlacesLogic as DecimalPlacesLogic,
        serviceMeasurement.AttributeType as MeasurementPointAttributeType,
        serviceMeasurement.PointsVaryByAttribute as PointsVaryByAttribute,
        serviceMeasurement.AttributeName as AttributeName,
        serviceMeasurement.AcclimationTime as AcclimationTime,

        serviceMeasurement.MeasuredValueTitle as MeasuredValueTitle,
        serviceMeasurement.ChannelTitle as ChannelTitle,
        serviceMeasurement.SubtitlesToReadings as SubtitlesToReadings

from ServiceOrderItemTask soit   
join ServiceTask serviceTask on soit.ServiceTaskId = serviceTask.Id and serviceTask.IsDeleted = 0               
join ServiceLevel serviceLevel on serviceTask.ServiceLevelId = serviceLevel.Id and serviceLevel.IsDeleted = 0        
join ServiceMeasurement serviceMeasurement on serviceLevel.ServiceGroupId = serviceMeasurement.ServiceGroupId   
join ServiceParameter serviceParameter on serviceMeasurement.Id = serviceParameter.ServiceMeasurementId and serviceParameter.IsDeleted = 0 
where @ServiceOrderItemId = soit.ServiceOrderItemId";

            // The batch filter is appended to the WHERE clause, so it must stay the last part of
            // the statement; only constant text is added and the item id stays a bound parameter.
            switch (batchType)
            {
                // A measurement flagged both IsAsFound and IsAsLeft appears in both batches. A
                // measurement with neither flag set never appears in either.
                case MeasurementBatchType.AsFound:
                    sql += " and serviceMeasurement.IsAsFound = 1";
                    break;

                // The As Left branch matches the As Found branch except for the flag column it
                // tests.
                case MeasurementBatchType.AsLeft:
                    sql += " and serviceMeasurement.IsAsLeft = 1";
                    break;

                // Only AsFound and AsLeft are supported; any other value fails before the database
                // is queried.
                default:
                    // The message is just the enum value's text, so an undefined value such as 7
                    // gives "7".
                    throw new InvalidEnumArgumentException(batchType.ToString());
            }

            // The anonymous object's member binds to @ServiceOrderItemId by the same name (SQLite
            // parameter names are case-sensitive).
            var result = await _uow.QueryAsync<ServiceMeasurementSettingsView>(sql, new
            {
                ServiceOrderItemId = serviceOrderItemId
            });
            // The inner joins drop any measurement whose service parameters are all deleted, and
            // an item with no tasks gives no rows. Each remaining measurement appears once per
            // live parameter, because ServiceParameterId is selected; for example, one task
            // reaching a measurement with three live parameters gives three rows. The aliases give
            // the names the view rows receive, so DisplayPassFailSelector arrives as
            // AllowCustomFieldPassFail and AttributeType as MeasurementPointAttributeType.
            // ExcelFormName is always null from this query.
            return result;
        }

        /// <summary>
        /// The conversion settings of the service measurements that set up the item's
        /// measurements of the given batch type, one row per service measurement.
        /// </summary>
        public async Task<List<ServiceMeasurementConversionsView>> GetServiceMeasurementConversionsViewsAsync(int serviceOrderItemId, MeasurementBatchType batchType)
        {
            // This query uses the same task, level and group joins as the settings query but has
            // no ServiceParameter join. Every selected column comes from serviceMeasurement, so
            // DISTINCT leaves exactly one row per measurement, even when several tasks or levels
            // reach it. For example, two tasks whose levels share one group give a single row for
            // each measurement of that group. Measurements without live parameters are returned
            // here, although the settings query drops them. Each logic column is paired with the
            // rule id it applies to, for each converted quantity: readings, nominal,
            // specification, mean, SD, CV, Tol, TAR and TUR.
            var sql = @"SELECT DISTINCT
        serviceMeasurement.Id as ServiceMeasurementId,
        serviceMeasurement.ReadingConversionRuleId as ReadingConversionRuleId,
        serviceMeasurement.NominalConversionLogic as NominalConversionLogic,
        serviceMeasurement.NominalConversionRuleId as NominalConversionRuleId,
        serviceMeasurement.SpecificationConversionLogic as SpecificationConversionLogic,
        serviceMeasurement.SpecificationConversionRuleId as SpecificationConversionRuleId,
        serviceMeasurement.MeanValueConversionLogic as MeanValueConversionLogic,
        serviceMeasurement.MeanValueConversionRuleId as MeanValueConversionRuleId,
        serviceMeasurement.SdValueConversionLogic as SdValueConversionLogic,
        serviceMeasurement.SdValueConversionRuleId as SdValueConversionRuleId,
        serviceMeasurement.CvValueConversionLogic as CvValueConversionLogic,
        serviceMeasurement.CvValueConversionRuleId as CvValueConversionRuleId,
        serviceMeasurement.TolConversionLogic as TolConversionLogic,
        serviceMeasurement.TolConversionRuleId as TolConversionRuleId,
        serviceMeasurement.TarConversionLogic as TarConversionLogic,
        serviceMeasurement.TarConversionRuleId as TarConversionRuleId,
        serviceMeasurement.TurConversionLogic as TurConversionLogic,
        serviceMeasurement.TurConversionRuleId as TurConversionRuleId

from ServiceOrderItemTask soit   
join ServiceTask serviceTask on soit.ServiceTaskId = serviceTask.Id and serviceTask.IsDeleted = 0               
join ServiceLevel serviceLevel on serviceTask.ServiceLevelId = serviceLevel.Id and serviceLevel.IsDeleted = 0        
join ServiceMeasurement serviceMeasurement on serviceLevel.ServiceGroupId = serviceMeasurement.ServiceGroupId   
where @ServiceOrderItemId = soit.ServiceOrderItemId";

            // The filter matches the settings query's filter. For the same item and batch, both
            // queries therefore draw on the same measurements, apart from those the parameter join
            // removes there. As in the settings query, the batch condition is appended to the
            // WHERE clause as constant text.
            switch (batchType)
            {
                case MeasurementBatchType.AsFound:
                    sql += " and serviceMeasurement.IsAsFound = 1";
                    break;

                case MeasurementBatchType.AsLeft:
                    sql += " and serviceMeasurement.IsAsLeft = 1";
                    break;

                // Unsupported batch types throw here as well, before any SQL is sent.
                default:
                    throw new InvalidEnumArgumentException(batchType.ToString());
            }

            // The item id is bound by name to @ServiceOrderItemId rather than written into the SQL
            // text. The rows come back in whatever order the database returns them, because
            // neither query has an ORDER BY.
            return await _uow.QueryAsync<ServiceMeasurementConversionsView>(sql, new
            {
                ServiceOrderItemId = serviceOrderItemId
            });
        }
    }
}
