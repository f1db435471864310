/*
 * Runs the measurement workflow of a service order item on top of a measurement unit of work: it
 * recalculates, resets and re-stamps measurements, extends channels, picks specification standards
 * and saves edits to a whole measurement form. Every recalculation passes through
 * CalculateMeasurementAsync. It turns the stored readings into statistics and runs each one
 * through its form's conversion rule with a MeasurementExpressionInterpreter. It then adds
 * hysteresis, CMC, uncertainty and tolerance results and copies the model back onto the stored
 * entity. The interpreter's named inputs come from PullRoundingTypeParametersAsync and
 * ComposeMeasurementParametersAsync, which gather decimal places, tool data, measurement fields
 * and condition factors under '@' names. The measurement context supplies the vendor company, the
 * acting employee and the client local time used for filtering and for stamping changes, and most
 * write methods change loaded entities and then call CompleteAsync once.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Service.Context;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Descriptors.MeasurementForm;
using MeasurementCommon.Service.Extensions;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Measurements.Filters;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MeasurementCommon.Storage.Repositories.Measurements.Views.Api;
using MeasurementCommon.Storage.Repositories.Products.Filters;
using MeasurementCommon.Storage.Repositories.Standards.Filters;
using MeasurementCommon.Storage.Repositories.Uncertainties.Views;
using MeasurementCommon.Storage.Specifications.Measurements;
using MeasurementCommon.Storage.Views;
using Sydabex.Core.Lib.Calculation;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Exceptions;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Lib.Measurements.Tar;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.OperationInterpreters;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Extensions;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Interpreters;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Models;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Builders;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.CalculatedResults;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.ExpressionInterpreters;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.CalculationRounding.RoundingTypeParameters;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Model;
using Sydabex.Core.Lib.Measurements.ReadingEntryLogics;
using Sydabex.Core.Shared.Models.Measurements;
using Sydabex.Core.Shared.Views;
using AutoMapper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using MeasurementCommon.Resources;
using MeasurementCommon.Service.Services.Measurements.Interfaces;

namespace MeasurementCommon.Service.Services.Measurements
{
    /// <summary>
    /// Provides methods to assess all functionalities of a <see cref="Measurement"/> domain model class.
    /// </summary>
    /// <seealso cref="IMeasurementService"/>
    public sealed partial class MeasurementService : IMeasurementService
    {
        /// <summary>
        ///     Measurement Unit Of Work
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;

        /// <summary>
        ///  MeasurementUncertainty Service
        /// </summary>
        private readonly IMeasurementUncertaintyService _uncertaintyService;

        /// <summary>
        ///     Mapper.
        /// </summary>
        private readonly IMapper _mapper;

        /// <summary>
        ///     Measurement context.
        /// </summary>
        private readonly IMeasurementContext _measurementContext;

        /// <summary>
        ///     Initializes a new instance of the <see cref="MeasurementService"/> class.
        /// </summary>
        /// <param name="uow">The unit work that coordinates work for Measurements.</param>
        /// <param name="uncertaintyService">Measurement uncertainty service</param>
        /// <param name="mapper">The object mapper.</param>
        /// <param name="measurementContext">The measurement context.</param>
        public MeasurementService(IMeasurementUnitOfWork uow, IMeasurementUncertaintyService uncertaintyService, IMapper mapper, IMeasurementContext measurementContext)
        {
            // The dependencies are only stored here. Company, employee and client time are read
            // from _measurementContext inside each method rather than copied into fields, so every
            // call sees the context's current values.
            _uow = uow;
            _uncertaintyService = uncertaintyService;
            _mapper = mapper;
            _measurementContext = measurementContext;
        }

        /// <summary>
        /// Find the last measurement batch where the batchId is different to current batchId
        /// </summary>
        /// <param name="currentMeasurementBatchId">The current measurement batch id.</param>
        /// <param name="assetId">The asset identifier.</param>
        /// <param name="batchType">The measurement batch type.</param>
        /// <returns>A <see cref="int"/> measurement batch id.</returns>
        public async Task<int?> GetLastServiceMeasurementBatchIdAsync(int currentMeasurementBatchId, int assetId, MeasurementBatchType batchType)
        {
            // The vendor company comes from the measurement context, so the repository lookup for
            // this asset and batch type is scoped to the current company as well as to a batch
            // other than the current one.
            var vendorCompanyId = _measurementContext.Company.Id;
            return await _uow.MeasurementRepository
                .GetLastServiceMeasurementBatchIdAsync(currentMeasurementBatchId, assetId, batchType, vendorCompanyId);
        }

        /// <summary>
        /// Returns measurement list of as found measurements given the service order item id.
        /// </summary>
        /// <param name="serviceOrderItemId"></param>
        /// <returns></returns>
        public async Task<List<MeasurementSetOverlayModel>> GetAsFoundMeasurementsAsync(int serviceOrderItemId)
        {
            // A plain pass-through to the repository; unlike the batch lookup above, no company id
            // from the context is added here.
            return await _uow.MeasurementRepository.GetAsFoundMeasurementsAsync(serviceOrderItemId);
        }

        /// <summary>
        /// Get the last measurements taken in the specified measurement batch.
        /// </summary>
        /// <param name="measurementBatchId">The measurement batch ID.</param>
        /// <returns>list of <see cref="MeasurementSetOverlayModel"/> containing the new measurements.</returns>
        public async Task<List<MeasurementSetOverlayModel>> GetLastMeasurementsAsync(int measurementBatchId)
        {
            return await _uow.MeasurementRepository.GetLastMeasurementsAsync(measurementBatchId);
        }

        /// <summary>
        /// Retrieves the queryable entities of type <see cref="Measurement"/>.
        /// </summary>
        /// <returns>The queryable entities.</returns>
        /// <remarks>This method should only be used exclusively in business rules.</remarks>
        [Obsolete]
        public IQueryable<Measurement> GetMeasurementSource()
        {
            // Hands out the repository's raw queryable, so callers build their own queries over
            // measurements without going through the repository's methods.
            return _uow.MeasurementRepository.Source;
        }

        /// <summary>
        /// Recalculates the measurement.
        /// </summary>
        /// <param name="measurementForm">The measurement form information.</param>
        /// <param name="measurementId">The measurement identifier.</param>
        /// <param name="uncertaintyModel"></param>
        /// <returns></returns>
        public async Task RecalculateMeasurementAsync(MeasurementFormInfo measurementForm, int measurementId, UncertaintyModel uncertaintyModel = null)
        {
            // A null form returns before anything is loaded, so nothing is recalculated or saved;
            // the batch entry points below likewise skip a measurement whose form is missing.
            if (measurementForm == null) return;

            // Model, rounding parameters and formula parameters are loaded separately and all feed
            // CalculateMeasurementAsync, which also saves the result, so this method needs no
            // CompleteAsync of its own.
            var measurementModel = await _uow.MeasurementRepository.GetMeasurementModelAsync(measurementId);
            var roundingTypeParameters = await PullRoundingTypeParametersAsync(measurementForm);
            var parameters = await ComposeMeasurementParametersAsync(measurementForm);

            await CalculateMeasurementAsync(measurementModel, measurementForm, roundingTypeParameters, parameters, uncertaintyModel);
        }

        /// <summary>
        /// Recalculates the measurement.
        /// </summary>
        /// <param name="measurementPointId">The measurement point identifier.</param>
        /// <param name="updateTechnician">Update technician flag.</param>
        /// <returns></returns>
        public async Task RecalculateMeasurementsByPointAsync(int measurementPointId, bool updateTechnician = true)
        {
            // The single id is wrapped in an array and null is passed as the uncertainty model, so
            // CalculateMeasurementAsync works out the uncertainty itself whenever the measurement
            // has a mean.
            await RecalculateMeasurementsByPointsAsync(new[] { measurementPointId }, null, updateTechnician);
        }

        /// <summary>
        /// Recalculates the measurements.
        /// </summary>
        /// <param name="measurementPointIds">The measurement point ids.</param>
        /// <param name="uncertaintyModel"></param>
        /// <param name="updateTechnician">Update technician flag.</param>
        /// <returns></returns>
        public async Task RecalculateMeasurementsByPointsAsync(int[] measurementPointIds, UncertaintyModel uncertaintyModel = null, bool updateTechnician = true)
        {
            // Forms and models for all the points are fetched in two queries up front; the loops
            // below only filter these lists in memory.
            var measurementForms = await _uow.MeasurementPointRepository.GetMeasurementFormInfoByPointsAsync(measurementPointIds);
            var allMeasurementModels = await _uow.MeasurementRepository.LoadMeasurementModelsByPointsAsync(measurementPointIds);

            foreach (var measurementPointId in measurementPointIds)
            {
                // A point id with no stored measurements yields an empty sequence here and is
                // passed over.
                var measurementModels = allMeasurementModels.Where(item => item.MeasurementPointId == measurementPointId);

                foreach (var measurementModel in measurementModels)
                {
                    // Forms are matched per measurement, not per point, because each form row
                    // carries the MeasurementId it belongs to.
                    var measurementForm = measurementForms.FirstOrDefault(item => item.MeasurementId == measurementModel.Id);
                    if (measurementForm == null) continue;

                    // Rounding and formula parameters are composed again for every measurement,
                    // even within one point, and each CalculateMeasurementAsync call saves on its
                    // own. Time and repository calls therefore grow with the number of
                    // measurements.
                    var roundingTypeParameters = await PullRoundingTypeParametersAsync(measurementForm);
                    var parameters = await ComposeMeasurementParametersAsync(measurementForm);

                    await CalculateMeasurementAsync(measurementModel, measurementForm, roundingTypeParameters, parameters, uncertaintyModel, updateTechnician);
                }
            }
        }

        /// <summary>
        /// Recalculates the measurements.
        /// </summary>
        /// <param name="measurementIds">The measurement ids.</param>
        /// <param name="uncertaintyModel"></param>
        /// <param name="updateTechnician">Update technician flag.</param>
        /// <returns></returns>
        public async Task RecalculateMeasurementsAsync(int[] measurementIds, UncertaintyModel uncertaintyModel = null, bool updateTechnician = true)
        {
            // Same two-query preload as the point version, but keyed by measurement id. Ids are
            // handled in the order given, and an id without a form is skipped.
            var measurementForms = await _uow.MeasurementRepository.GetMeasurementsFormInfoAsync(measurementIds);
            var allMeasurementModels = await _uow.MeasurementRepository.GetMeasurementModelsAsync(measurementIds);

            foreach (var measurementId in measurementIds)
            {
                var measurementForm = measurementForms.FirstOrDefault(item => item.MeasurementId == measurementId);
                if (measurementForm == null) continue;

                // The model is looked up in the preloaded list by the same id the form was matched
                // on.
                var measurementModel = allMeasurementModels.FirstOrDefault(item => item.Id == measurementId);
                var roundingTypeParameters = await PullRoundingTypeParametersAsync(measurementForm);
                var parameters = await ComposeMeasurementParametersAsync(measurementForm);

                await CalculateMeasurementAsync(measurementModel, measurementForm, roundingTypeParameters, parameters, uncertaintyModel, updateTechnician);
            }
        }

        /// <summary>
        /// Resets the measurements by measurement batch.
        /// </summary>
        /// <param name="measurementBatchId">The measurement batch identifier.</param>
        /// <returns></returns>
        public async Task ResetMeasurementsByMeasurementBatchAsync(int measurementBatchId)
        {
            // Every measurement of the batch is selected through a specification and handed to the
            // shared reset, which stamps the technician and saves once.
            var specification = new MeasurementInMeasurementBatchSpecification(measurementBatchId);
            var measurements = await _uow.MeasurementRepository.GetMeasurementsAsync(specification);

            await ResetMeasurementsAsync(measurements);
        }

        /// <summary>
        /// Resets the measurements by measurement point.
        /// </summary>
        /// <param name="measurementPointId">The measurement point identifier.</param>
        /// <returns></returns>
        public async Task ResetMeasurementsByMeasurementPointAsync(int measurementPointId)
        {
            // Same as the batch reset, but selecting every measurement of one measurement point.
            var measurements = await _uow.MeasurementRepository.GetMeasurementsAsync(new MeasurementInMeasurementPointSpecification(measurementPointId));
            await ResetMeasurementsAsync(measurements);
        }

        /// <summary>
        /// Gets the standards counters.
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item identifier.</param>
        /// <returns></returns>
        public async Task<StandardCountersView> GetStandardsCountersAsync(int serviceOrderItemId)
        {
            // The vendor company from the context and its IncludeSydabexSpecifications setting
            // both shape the product filter below.
            var vendorCompanyId = _measurementContext.Company.Id;
            var serviceOrderItemView = await _uow.ServiceOrderItemRepository.GetOrderItemAssetViewAsync(serviceOrderItemId);
            // The company setting decides whether its own Sydabex specifications are counted
            // alongside the others.
            var includeSydabexSpecifications = _measurementContext.Company.IncludeSydabexSpecifications;
            // GetStandardsAsync passes the same cap of 10 for its previously used list, so this
            // counter is the length of a list fetched exactly as that list is.
            const int maxSize = 10;

            var previouslyUsed = (await _uow.MeasurementBatchRepository.GetPreviouslyUsedSpecificationsAsync(serviceOrderItemView.ClientVendorId, serviceOrderItemView.AssetId, serviceOrderItemView.ServiceOrderId, maxSize)).Count;
            var assetSpecifications = await _uow.StandardRepository.GetAssetStandardsCount(serviceOrderItemView.AssetId, serviceOrderItemView.StandardId);
            // One filter object carries product, client, vendor and asset company plus the Sydabex
            // setting; the product count uses it without any ItemIds.
            var filter = new ProductStandardCounterFilter
            {
                ProductId = serviceOrderItemView.ProductId,
                ClientCompanyId = serviceOrderItemView.ClientCompanyId,
                VendorCompanyId = vendorCompanyId,
                AssetCompanyId = serviceOrderItemView.AssetCompanyId,
                IncludeSydabexSpecifications = includeSydabexSpecifications
            };
            var productSpecifications = await _uow.StandardRepository.GetProductStandardsCount(filter);

            var genericFilter = filter;
            // ItemIds is set right before each count that reads it: first the product's category
            // ids for the generic count, then the sibling product ids for the family count. Each
            // assignment must stay directly ahead of its own call.
            genericFilter.ItemIds = await _uow.ProductRepository.GetProductCategoryIdsAsync(serviceOrderItemView.ProductId);
            var genericForProductType = await _uow.ProductRepository.GetProductSpecificationsByCategoryCountAsync(genericFilter);

            var familyFilter = filter;
            familyFilter.ItemIds = await _uow.ProductRepository.GetSiblingsProductIdsAsync(serviceOrderItemView.ProductId);
            var productFamilySpecifications = await _uow.ProductRepository.GetProductFamilySpecificationCountAsync(familyFilter);

            // The five counters line up with the five MeasurementStandardFilter cases handled by
            // GetStandardsAsync.
            return new StandardCountersView
            {
                PreviouslyUsed = previouslyUsed,
                AssetSpecifications = assetSpecifications,
                ProductSpecifications = productSpecifications,
                GenericForProductType = genericForProductType,
                ProductFamilySpecifications = productFamilySpecifications
            };
        }

        /// <summary>
        /// Gets the standards.
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item identifier.</param>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        public async Task<List<SelectSpecificationView>> GetStandardsAsync(int serviceOrderItemId, MeasurementStandardFilter filter)
        {
            var vendorCompanyId = _measurementContext.Company.Id;
            var includeSydabexSpecifications = _measurementContext.Company.IncludeSydabexSpecifications;
            var serviceOrderItemView = await _uow.ServiceOrderItemRepository.GetOrderItemAssetViewAsync(serviceOrderItemId);

            // An unknown service order item yields an empty list rather than an exception,
            // whatever the filter value.
            if (serviceOrderItemView == null) return new List<SelectSpecificationView>();

            // The base filter holds only the company scope; the Product, GenericProductType and
            // ProductFamily cases add their ids with SetFilterId or SetFilterIds before querying.
            var selectStandardFilter = new SelectStandardFilter(
                serviceOrderItemView.ClientCompanyId,
                vendorCompanyId,
                serviceOrderItemView.AssetCompanyId,
                includeSydabexSpecifications);

            switch (filter)
            {
                case MeasurementStandardFilter.PreviouslyUsed:
                    {
                        // Capped at 10, matching the PreviouslyUsed counter in
                        // GetStandardsCountersAsync.
                        var result = await _uow.MeasurementBatchRepository.GetPreviouslyUsedSpecificationsAsync(serviceOrderItemView.ClientVendorId, serviceOrderItemView.AssetId, serviceOrderItemView.ServiceOrderId, 10);
                        return result.SelectStandardModelList();
                    }
                case MeasurementStandardFilter.Asset:
                    // Asset specifications are found by asset id and the item's StandardId,
                    // without the company filter.
                    return await _uow.StandardRepository.GetAssetSelectSpecificationViewsAsync(serviceOrderItemView.AssetId, serviceOrderItemView.StandardId);
                case MeasurementStandardFilter.Product:
                    selectStandardFilter.SetFilterId(serviceOrderItemView.ProductId);
                    return await _uow.StandardRepository.GetProductSelectSpecificationViewsAsync(selectStandardFilter);
                case MeasurementStandardFilter.GenericProductType:
                    {
                        // Category ids are used as they come back; unlike the family case, an
                        // empty list is not checked before the query.
                        var ids = await _uow.ProductRepository.GetProductCategoryIdsAsync(serviceOrderItemView.ProductId);
                        selectStandardFilter.SetFilterIds(ids);
                        return await _uow.StandardRepository.GetCategoryGenericSelectSpecificationViewsAsync(selectStandardFilter);
                    }
                case MeasurementStandardFilter.ProductFamily:
                    {
                        var ids = await _uow.ProductRepository.GetSiblingsProductIdsAsync(serviceOrderItemView.ProductId);
                        // A product with no siblings has no family specifications, so the query is
                        // skipped and an empty list returned.
                        if (ids.Empty()) return new List<SelectSpecificationView>();

                        selectStandardFilter.SetFilterIds(ids);
                        return await _uow.StandardRepository.GetProductGenericSelectSpecificationViewAsync(selectStandardFilter);
                    }
                default:
                    // Any value outside the five handled cases throws InvalidEnumArgumentException
                    // carrying the value's name.
                    throw new InvalidEnumArgumentException(filter.ToString());
            }
        }

        /// <summary>
        /// Extend measurements
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item id.</param>
        /// <param name="measurementBatchId">The measurement batch id.</param>
        /// <returns></returns>
        public async Task ExtendMeasurementsAsync(int serviceOrderItemId, int measurementBatchId)
        {
            // Each point's required channel count and the batch's existing measurements are loaded
            // once; the loop then tops each point up towards its channel count.
            var pointChannelViews = await _uow.MeasurementPointRepository.GetMeasurementPointChannelViewsAsync(measurementBatchId);
            var measurementViews = await _uow.MeasurementRepository.GetExtendMeasurementViewsByBatchAsync(measurementBatchId);

            foreach (var pointChannelView in pointChannelViews)
            {
                // The first existing measurement of the point only supplies the condition id
                // reused by the new rows; with none it is null.
                var measurement = measurementViews.FirstOrDefault(item => item.MeasurementPointId == pointChannelView.MeasurementPointId);

                // Channel is nullable, so Max over a point with no measurements gives null, which
                // becomes 0. Example: ChannelCount 4 with channels 1 and 2 present gives
                // maxChannel 2.
                var maxChannel = measurementViews
                    .Where(item => item.MeasurementPointId == pointChannelView.MeasurementPointId)
                    .Max(m => m.Channel) ?? 0;

                // A point already at or beyond its channel count gets no new measurements.
                if (maxChannel >= pointChannelView.ChannelCount) continue;

                // In the example, startChannel is 4 and currentChannel is 3; both go to
                // Measurement.CreateMeasurements, which builds the new rows from them.
                var startChannel = pointChannelView.ChannelCount;
                var currentChannel = maxChannel + 1;

                if (currentChannel < maxChannel)
                {
                    currentChannel = maxChannel + 1;
                }

                // New rows are stamped with the current employee and the client's local time from
                // the measurement context.
                var technicianName = _measurementContext.Employee.AliasFullName;
                var technicianId = _measurementContext.Employee.Id;
                var createdOn = _measurementContext.ClientLocalTime;

                var measurements = Measurement.CreateMeasurements(technicianId, technicianName, createdOn, measurement?.MeasurementConditionId, pointChannelView.MeasurementPointId, measurementBatchId, serviceOrderItemId, startChannel, currentChannel);

                _uow.MeasurementRepository.AddRange(measurements);

                // The save runs once per point inside the loop, so points handled before a later
                // failure are already stored.
                await _uow.CompleteAsync();
            }
        }

        /// <summary>
        /// Update all measurements result by measurement point.
        /// </summary>
        /// <param name="measurementPointId">The measurement point identifier.</param>
        /// <param name="measurementResult">The measurement result.</param>
        /// <returns></returns>
        public async Task UpdateMeasurementsResultAsync(int measurementPointId, MeasurementResult measurementResult)
        {
            // All measurements of the point get the same result and one stamp read once from the
            // context, and a single save covers them all.
            var measurements = await _uow.MeasurementRepository.GetMeasurementsAsync(new MeasurementInMeasurementPointSpecification(measurementPointId));
            var updatedById = _measurementContext.Employee.Id;
            var updatedBy = _measurementContext.Employee.AliasFullName;
            var updatedOn = _measurementContext.ClientLocalTime;

            foreach (var measurement in measurements)
            {
                measurement.Result = measurementResult;
                measurement.UpdatedBy = updatedBy;
                measurement.UpdatedOn = updatedOn;
                measurement.UpdatedById = updatedById;
            }

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Finds the CMC based on the measurement form model.
        /// </summary>
        /// <param name="measurementForm"></param>
        /// <param name="measurementModel"></param>
        /// <param name="clientDate"></param>
        /// <returns></returns>
        private async Task<(double? value, string comment)> FindCmcAsync(MeasurementFormInfo measurementForm, MeasurementModel measurementModel, DateTime clientDate)
        {
            // CMC rows are fetched for the measurement set and parameter as they apply on
            // clientDate; with none, both the CMC value and its comment are null.
            var cmcViews = await _uow.MeasurementSetRepository.GetCmcViewsAsync(measurementForm.MeasurementSetId, measurementForm.ParameterId, clientDate);

            if (cmcViews.Empty()) return (null, null);

            // Parameters are typed for the interpreter: numeric ones as double?, text ones as
            // string, with null text turned into an empty string.
            var parameters = (await ComposeCmcParametersAsync(measurementForm, measurementModel, cmcViews)).Select(parameter =>
            {
                return !parameter.ValueType.IsText()
                    ? OperationInterpreterParameter.Create<double?>(parameter.ParameterName, parameter.Value)
                    : OperationInterpreterParameter.Create<string>(parameter.ParameterName, parameter.Text ?? string.Empty);
            }).ToList();

            var validCmcViews = new List<CmcView>();

            foreach (var cmcView in cmcViews)
            {
                // A clarification is a boolean expression over the parameters; a row whose
                // clarification is false is dropped, and a blank clarification keeps the row.
                if (cmcView.CmcClarification.IsNotNullOrWhiteSpace())
                {
                    var interpreter = new ParameterInterpreter<bool>(cmcView.CmcClarification, parameters);
                    if (!interpreter.Evaluate()) continue;
                }

                // A CMC expression, when present, replaces CmcValue on that view object with its
                // evaluated result; rows without one keep their stored value.
                if (cmcView.CmcExpression.IsNotNullOrWhiteSpace())
                {
                    var interpreter = new ParameterInterpreter<double?>(cmcView.CmcExpression, parameters);
                    cmcView.CmcValue = interpreter.Evaluate();
                }

                validCmcViews.Add(cmcView);
            }

            // MeasurementUtil.FindNarrowestCmcView chooses among the rows that survived, using the
            // form's calculated expected value; if it finds none, both outputs are null.
            var narrowestCmcView = MeasurementUtil.FindNarrowestCmcView(validCmcViews, measurementForm.CalculatedExpectedValue);

            return narrowestCmcView == null
                ? (null, null)
                : (narrowestCmcView.CmcValue, narrowestCmcView.CmcComment);
        }

        /// <summary>
        /// Calculates the hysteresis.
        /// </summary>
        /// <param name="measurementForm">The measurement form.</param>
        /// <param name="channel">The channel.</param>
        /// <param name="mean">The mean.</param>
        /// <returns></returns>
        private async Task<HysteresisCalculatedResult> CalculateHysteresisAsync(MeasurementFormInfo measurementForm, int channel, double? mean)
        {
            // Hysteresis needs a linked measurement point; without one the empty result from
            // HysteresisCalculatedResult.CreateEmpty is returned.
            if (!measurementForm.LinkedMeasurementPointId.HasValue) return HysteresisCalculatedResult.CreateEmpty();

            var measurementPointModels = await _uow.MeasurementRepository.GetMeasurementPointHysteresisCalculationViewAsync(measurementForm.LinkedMeasurementPointId.Value);

            // The linked point's row on the same channel is preferred, otherwise its first row;
            // with no rows at all the difference below is null.
            var measurementPointModel = measurementPointModels.FirstOrDefault(item => item.Channel == channel) ?? measurementPointModels.FirstOrDefault();

            // Example: linked mean 10.3 and this mean 10.1 give 0.2 after Math.Abs. A null on
            // either side keeps the result null, because nullable subtraction yields null.
            double? result = measurementPointModel?.Mean - mean;
            if (result.HasValue) result = Math.Abs(result.Value);

            return new HysteresisCalculatedResult(result);
        }

        /// <summary>
        /// Updates the technician.
        /// </summary>
        /// <param name="measurementPointId">The measurement point identifier.</param>
        /// <param name="updatedById">Updated by identifier.</param>
        /// <param name="updatedBy">Updated by.</param>
        /// <param name="updatedOn">The updated on.</param>
        /// <param name="applyToAllBelow">if set to <c>true</c> [apply to all below].</param>
        /// <returns></returns>
        public async Task UpdateTechnicianAsync(int measurementPointId, int updatedById, string updatedBy, DateTime updatedOn, bool applyToAllBelow)
        {
            // applyToAllBelow is passed to the repository, which decides which measurements of the
            // point are loaded for the update.
            var measurements = await _uow.MeasurementRepository.GetMeasurementsForTechnicianUpdateAsync(measurementPointId, applyToAllBelow);

            var isFirst = true;

            foreach (var measurement in measurements)
            {
                // The first measurement keeps updatedOn exactly. Each later one takes the previous
                // stamp moved by AddRandomSeconds(200, 400), so the offsets pile up: three
                // measurements get t, t+a and t+a+b.
                updatedOn = isFirst ? updatedOn : updatedOn.AddRandomSeconds(200, 400);

                measurement.UpdatedBy = updatedBy;
                measurement.UpdatedById = updatedById;
                measurement.UpdatedOn = updatedOn;

                isFirst = false;
            }

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Gets the updated technician.
        /// </summary>
        /// <param name="measurementPointId">The measurement point identifier.</param>
        /// <returns></returns>
        public async Task<TechnicianView> GetTechnicianAsync(int measurementPointId)
        {
            // A point with no technician view yields an empty TechnicianView instead of null.
            return await _uow.MeasurementRepository.GetTechnicianViewByPointAsync(measurementPointId) ?? new TechnicianView();
        }

        /// <summary>
        /// Updates the measurement entity.
        /// </summary>
        /// <param name="measurementModel">The measurement model.</param>
        private async Task UpdateMeasurementModelAsync(MeasurementModel measurementModel)
        {
            // The entity is found by the model's id; an unknown id is ignored, so that
            // recalculation writes nothing.
            var measurement = await _uow.MeasurementRepository.FindAsync(measurementModel.Id);
            if (measurement == null) return;

            // CopyFromMeasurementModel carries the computed fields onto the entity before the
            // save, so every CalculateMeasurementAsync call ends with its own CompleteAsync.
            measurement.CopyFromMeasurementModel(measurementModel);
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Updates the measurement readings.
        /// </summary>
        /// <param name="measurementModels">The model.</param>
        /// <returns></returns>
        public async Task UpdateMeasurementReadingsAsync(List<MeasurementModel> measurementModels)
        {
            // Entities are loaded by the models' ids. Models without a stored measurement are
            // skipped, and only the values, their decimal places and their errors are copied, so
            // no statistics are recalculated here.
            var ids = measurementModels.Select(item => item.Id).ToArray();

            var measurements = await _uow.MeasurementRepository.GetMeasurementsAsync(new MeasurementsSpecification(ids));

            foreach (var measurement in measurements)
            {
                var measurementModel = measurementModels.FirstOrDefault(item => item.Id == measurement.Id);

                if (measurementModel == null) continue;

                measurement.Values = measurementModel.Values;
                measurement.ValuesDecimalPlaces = measurementModel.ValuesDecimalPlaces;
                measurement.ValuesErrors = measurementModel.ValuesErrors;
            }

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Gets last measurement uncertainty budget view.
        /// </summary>
        /// <param name="measurementId">The measurement identifier.</param>
        /// <param name="lastMeasurementBatchId">The last measurement batch id.</param>
        /// <param name="clientDate">The client date.</param>
        /// <returns></returns>
        public Task<LastMeasurementUncertaintyBudgetView> GetLastMeasurementUncertaintyBudgetViewAsync(int measurementId, int? lastMeasurementBatchId, DateTime clientDate)
        {
            return _uow.MeasurementRepository.GetLastMeasurementUncertaintyBudgetViewAsync(measurementId, lastMeasurementBatchId, clientDate);
        }

        /// <summary>
        /// Gets the measurement record views.
        /// </summary>
        /// <param name="descriptor">The descriptor.</param>
        /// <returns></returns>
        public Task<List<MeasurementRecordView>> GetMeasurementRecordViewsAsync(MeasurementRecordDescriptor descriptor)
        {
            // The AutoMapper configuration turns the descriptor into the repository filter; the
            // query itself runs on the service order item repository.
            var filter = _mapper.Map<MeasurementRecordFilter>(descriptor);
            return _uow.ServiceOrderItemRepository.GetMeasurementRecordViewsAsync(filter);
        }

        /// <summary>
        /// Calculates the minimum and maximum hysteresis of a measurement set.
        /// </summary>
        /// <param name="measurementSetId">The measurement set identifier.</param>
        /// <returns></returns>
        public async Task CalculateHysteresisAsync(int measurementSetId)
        {
            // Every measurement of the set is loaded so that the set's minimum and maximum
            // hysteresis can be taken over them.
            var specification = new MeasurementInMeasurementSetSpecification(measurementSetId);
            var measurements = await _uow.MeasurementRepository.GetMeasurementsAsync(specification);

            // Signed hysteresis values are compared by size. Example: 0.2, -0.5 and a null give
            // min 0.2 and max 0.5.
            var hysteresisValues = measurements
                .Where(item => item.Hysteresis.HasValue)
                .Select(item => Math.Abs(item.Hysteresis.GetValueOrDefault()))
                .ToArray();

            // With no hysteresis anywhere in the set, the set is left as it was and nothing is
            // saved.
            if (hysteresisValues.Empty()) return;

            var min = hysteresisValues.Min();
            var max = hysteresisValues.Max();

            // The set entity is updated through UpdateHysteresis and stored by the save that
            // follows.
            var measurementSet = await _uow.MeasurementSetRepository.FindAsync(measurementSetId);
            measurementSet.UpdateHysteresis(min, max);

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Updates the measurement tool.
        /// </summary>
        /// <param name="targetMeasurementTool">The measurement tool.</param>
        /// <param name="descriptor">The descriptor.</param>
        private static void UpdateMeasurementTool(MeasurementTool targetMeasurementTool, UpdateMeasurementToolDescriptor descriptor)
        {
            // A point without a tool ignores the descriptor. A tool whose id differs from the
            // descriptor's MeasurementToolId throws BusinessException instead of being
            // overwritten.
            if (targetMeasurementTool == null) return;

            if (targetMeasurementTool.Id == descriptor.MeasurementToolId)
            {
                targetMeasurementTool.Update(descriptor.LastServiceDate, descriptor.NextServiceDate, descriptor.CalibratedBy, descriptor.CertificateNumber, descriptor.ToolName, descriptor.ToolDescription, descriptor.Manufacturer, descriptor.ManufacturerPartNumber, descriptor.SerialNumber, descriptor.AssetTag, descriptor.AssetUser);
            }
            else
            {
                throw new BusinessException(Message.NotFoundException_MeasurementTool_Not_Found);
            }
        }

        /// <summary>
        /// Resets the measurements.
        /// </summary>
        /// <param name="measurements">The measurements.</param>
        private async Task ResetMeasurementsAsync(IEnumerable<Measurement> measurements)
        {
            // The stamp values are read once, so every reset measurement gets the same technician
            // and time. The stamp is applied before ResetMeasurementData, and one save covers them
            // all.
            var updatedById = _measurementContext.Employee.Id;
            var updatedBy = _measurementContext.Employee.AliasFullName;
            var updatedOn = _measurementContext.ClientLocalTime;

            foreach (var measurement in measurements)
            {
                measurement.UpdateTechnician(updatedById, updatedBy, updatedOn);
                measurement.ResetMeasurementData();
            }

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Resets the measurement.
        /// </summary>
        /// <param name="measurementId">The measurement identifier.</param>
        /// <returns></returns>
        public async Task ResetMeasurementAsync(int measurementId)
        {
            // The found entity, null or not, is wrapped in a one-item array for the shared reset.
            var measurement = await _uow.MeasurementRepository.FindAsync(measurementId);

            await ResetMeasurementsAsync(new[] { measurement });
        }

        /// <summary>
        /// Get the technique name of the measurement
        /// </summary>
        /// <param name="measurementId"></param>
        /// <returns></returns>
        public Task<string> GetTechniqueNameAsync(int measurementId)
        {
            return _uow.MeasurementRepository.GetTechniqueNameAsync(measurementId);
        }

        /// <summary>
        /// Calculates the measurement point result.
        /// </summary>
        /// <param name="measurementPointId">The measurement point identifier.</param>
        /// <returns></returns>
        public async Task<MeasurementBatchResult> CalculateMeasurementPointResultAsync(int measurementPointId)
        {
            // The repository supplies the point's per-measurement results, and
            // MeasurementUtil.GetPointMeasurementResult folds them into one batch result.
            var measurementResultView = await _uow.MeasurementRepository.GetMeasurementResultsByPointAsync(measurementPointId);
            return MeasurementUtil.GetPointMeasurementResult(measurementResultView);
        }

        /// <summary>
        /// Update all measurements TestAccuracyRatio by measurementPoints ids.
        /// </summary>
        /// <param name="measurementPointIds">measurement Point Id List</param>
        /// <returns></returns>
        public async Task UpdateTestAccuracyRatioAsync(int[] measurementPointIds)
        {
            // Empty input, no TAR forms or no calculated TARs each end the method early, before
            // any save.
            if (!measurementPointIds.Any()) return;

            var measurementFormModels = await _uow.MeasurementPointRepository.GetTarMeasurementFormsAsync(measurementPointIds);

            if (!measurementFormModels.Any()) return;

            // Forms without a product are left out and duplicates are removed, so each product's
            // specifications are fetched once.
            var productIds = measurementFormModels.Where(item => item.ProductId.HasValue).Select(item => item.ProductId.Value).Distinct().ToArray();

            var specifications = await _uow.StandardRepository.GetTarSpecificationsByProductsAsync(productIds);

            // TarUtil.CalculateTars yields TARs keyed by measurement point id, and only those
            // points' measurements are loaded below.
            var tarsDictionary = TarUtil.CalculateTars(specifications, measurementFormModels);

            var measurementPointToProcessId = tarsDictionary.Select(item => item.Key).ToArray();

            if (!measurementPointToProcessId.Any()) return;

            var measurements = await _uow.MeasurementRepository.GetMeasurementsAsync(new MeasurementInMeasurementPointsSpecification(measurementPointToProcessId));

            foreach (var measurement in measurements)
            {
                // Finds the TAR for this measurement's point; a null TAR leaves the measurement
                // unchanged.
                var tar = tarsDictionary
                    .Where(item => item.Key == measurement.MeasurementPointId)
                    .Select(item => item.Value)
                    .FirstOrDefault();

                if (!tar.HasValue) continue;

                // TARRaw has to be set before CalculateConversionTarAsync, which applies the
                // conversion rule to it.
                measurement.TARRaw = tar;

                await CalculateConversionTarAsync(measurement);
            }

            // A single save stores the TAR fields of every processed measurement.
            await _uow.CompleteAsync();
        }

        private async Task CalculateConversionTarAsync(Measurement measurement)
        {
            // The conversion model is loaded per measurement and supplies the rule, the expected
            // value, the significant figures and the point used for rounding and formula
            // parameters.
            var tarConversionModel = await _uow.MeasurementSetRepository.GetTarConversionModelAsync(measurement.Id);
            var roundingTypeParameters = await GetRoundingTypeParametersAsync(tarConversionModel);
            var listCalculationParameterView = await GetMeasurementParametersAsync(tarConversionModel);

            //Create inputs for the expression calculation
            var measurementExpressionSetting = new MeasurementExpressionSettingBuilder(roundingTypeParameters, listCalculationParameterView)
                .SetCalculatedExpectedValue(tarConversionModel.CalculatedExpectedValue)
                .SetMean(measurement.Mean)
                .SetStandardDeviation(measurement.SD)
                .SetError(measurement.Error)
                .SetValues(tarConversionModel.GetArrayOfValues(measurement.Values)).Build();

            var measurementExpressionInterpreter = new MeasurementExpressionInterpreter(measurementExpressionSetting);

            // The TAR conversion rule is applied to TARRaw, with the measurement's mean, SD, error
            // and readings available as variables.
            var interpretExpressionResultView = measurementExpressionInterpreter.InterpretExpression(tarConversionModel.TarConversionRule, measurement.TARRaw);

            // If the rule could not be evaluated, or it applies no rounding of its own, the value
            // is cut to the model's significant figures and its decimal places are counted from
            // that figure. Otherwise the rule's decimal places are kept.
            if (!interpretExpressionResultView.Evaluated || !tarConversionModel.TarConversionRule.RoundingApplied())
            {
                var tarWithSignificantFiguresApplied = interpretExpressionResultView.Value.ApplyDecimalPlacesToTar(tarConversionModel.SignificantFigures);
                interpretExpressionResultView.Value = tarWithSignificantFiguresApplied.ToNullableDouble();
                measurement.TARDecimalPlaces = tarWithSignificantFiguresApplied.GetDecimalPointPlacesCount();
            }
            else
            {
                measurement.TARDecimalPlaces = interpretExpressionResultView.DecimalPlaces;
            }

            measurement.TAR = interpretExpressionResultView.Value;
            // Variables the rule needed but found empty are kept as TARErrors.
            measurement.TARErrors = interpretExpressionResultView.EmptyVariables;
        }

        /// <summary>
        /// Update the measurements uncertainty budget using the measurements ids.
        /// </summary>
        /// <param name="measurementIds">measurement Ids</param>
        /// <param name="uncertaintyBudgetId">Uncertainty Budget id</param>
        /// <returns></returns>
        public async Task UpdateUncertaintyBudgetByMeasurementsAsync(int[] measurementIds, int? uncertaintyBudgetId)
        {
            // Every listed measurement gets the same budget id, and a null id clears it on all of
            // them.
            var specification = new MeasurementsSpecification(measurementIds);
            var measurements = await _uow.MeasurementRepository.GetMeasurementsAsync(specification);

            foreach (var measurement in measurements)
            {
                measurement.UncertaintyBudgetId = uncertaintyBudgetId;
            }

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Updates the lock uncertainty budget.
        /// </summary>
        /// <param name="lockUncertaintyBudget">The lockUncertaintyBudget</param>
        /// <param name="measurementId">The measurement identifier.</param>
        /// <returns></returns>
        public async Task UpdateLockUncertaintyBudgetAsync(bool lockUncertaintyBudget, int measurementId)
        {
            // The lock flag is set on the found entity and stored by the save that follows.
            var measurement = await _uow.MeasurementRepository.FindAsync(measurementId);

            measurement.LockUncertaintyBudget = lockUncertaintyBudget;

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Get measurement form update view.
        /// </summary>
        /// <param name="orderItemId">The order item ID.</param>
        /// <returns>An awaitable <see cref="Task"/> tuple.</returns>
        public async Task<MeasurementFormUpdateView> GetMeasurementFormUpdateViewAsync(int orderItemId)
        {
            return await _uow.MeasurementRepository.GetMeasurementFormUpdateViewAsync(orderItemId);
        }

        /// <summary>
        /// Update the measurement form.
        /// </summary>
        /// <param name="descriptor">The <see cref="UpdateMeasurementFormDescriptor"/> descriptor.</param>
        /// <returns>An awaitable <see cref="Task"/> object.</returns>
        public async Task UpdateMeasurementFormAsync(UpdateMeasurementFormDescriptor descriptor)
        {
            // Map measurement batches
            var measurementBatchIds = descriptor.MeasurementBatches.Select(item => item.BatchId).ToArray();
            // Stored entities are the targets and the descriptor is the source at every level;
            // finding no batches at all for the item and ids is an error.
            var measurementBatches = await _uow.MeasurementBatchRepository.GetMeasurementBatchesForUpdateAsync(descriptor.ServiceOrderItemId, measurementBatchIds);
            if (measurementBatches.Empty()) throw new BusinessException(Message.NotFoundException_MeasurementBatch_Not_FoundId);

            foreach (var targetBatch in measurementBatches)
            {
                // Each level is matched by id. A stored entity without a source counterpart throws
                // BusinessException, and then the CompleteAsync at the end is not reached.
                var sourceBatch = descriptor.MeasurementBatches.FirstOrDefault(item => item.BatchId == targetBatch.Id);
                if (sourceBatch == null) throw new BusinessException(Message.NotFoundException_MeasurementBatch_Not_FoundId);

                targetBatch.UpdateBatchType(sourceBatch.BatchType);

                // Map measurement sets
                foreach (var targetSet in targetBatch.MeasurementSets)
                {
                    var sourceSet = sourceBatch.MeasurementSets.FirstOrDefault(item => item.MeasurementSetId == targetSet.Id);
                    if (sourceSet == null) throw new BusinessException(Message.NotFoundException_MeasurementSet_Not_Found);

                    // Name, accreditation, expected-value use, decimal places and significant
                    // figures of the set are taken from the source.
                    targetSet.Update(sourceSet.MeasurementName, sourceSet.IsAccredited, sourceSet.UseExpectedValue, sourceSet.DecimalPlaces, sourceSet.SignificantFigures);

                    // Map measurement points
                    foreach (var targetPoint in targetSet.MeasurementPoints)
                    {
                        var sourcePoint = sourceSet.MeasurementPoints.FirstOrDefault(item => item.MeasurementPointId == targetPoint.Id);
                        if (sourcePoint == null) throw new BusinessException(Message.NotFoundException_MeasurementPoint_Not_Found);

                        // AutoMapper copies the point's mapped fields first, so the not-taken
                        // information, tools and readings set below are applied after it.
                        _mapper.Map(sourcePoint, targetPoint);

                        if (sourcePoint.IsMeasurementNotTaken)
                        {
                            targetPoint.SetNotTakenInformation(sourcePoint.MeasurementNotTakenResult, sourcePoint.HideFromCertificate, sourcePoint.MeasurementNotTakenReason);
                        }

                        if (sourcePoint.PrimaryMeasurementTool != null)
                        {
                            // A tool descriptor without an id creates a new tool for the service
                            // order item; one with an id updates the point's existing tool, which
                            // must carry that same id.
                            if (sourcePoint.PrimaryMeasurementTool.MeasurementToolId.IsNullOrDefault())
                            {
                                targetPoint.MeasurementTool = sourcePoint.PrimaryMeasurementTool.CreateMeasurementTool(descriptor.ServiceOrderItemId);
                            }
                            else
                            {
                                UpdateMeasurementTool(targetPoint.MeasurementTool, sourcePoint.PrimaryMeasurementTool);
                            }
                        }

                        if (sourcePoint.SecondaryMeasurementTool != null)
                        {
                            if (sourcePoint.SecondaryMeasurementTool.MeasurementToolId.IsNullOrDefault())
                            {
                                targetPoint.MeasurementAdditionalTool = sourcePoint.SecondaryMeasurementTool.CreateMeasurementTool(descriptor.ServiceOrderItemId);
                            }
                            else
                            {
                                UpdateMeasurementTool(targetPoint.MeasurementAdditionalTool, sourcePoint.SecondaryMeasurementTool);
                            }
                        }

                        // Map measurements
                        foreach (var targetMeasurement in targetPoint.Measurements)
                        {
                            // Readings, channel and updater of each stored measurement come from
                            // the source measurement with the same id.
                            var sourceMeasurement = sourcePoint.Measurements.FirstOrDefault(item => item.MeasurementId == targetMeasurement.Id);
                            if (sourceMeasurement == null) throw new BusinessException(Message.NotFoundException_Measurement_Not_Found);

                            targetMeasurement.UpdateReadings(sourceMeasurement.Values, sourceMeasurement.Channel, sourceMeasurement.UpdatedBy);

                            // Map condition factors
                            if (targetMeasurement.MeasurementCondition == null) continue;

                            // ToList takes a snapshot because new factors may be added to this
                            // same collection inside the loop.
                            foreach (var targetConditionFactor in targetMeasurement.MeasurementCondition.MeasurementConditionFactors.ToList())
                            {
                                // Condition factors come from the point level of the source, so
                                // every measurement of the point receives the same factor values.
                                var sourceConditionFactor = sourcePoint.MeasurementConditionFactors.FirstOrDefault(item => item.MeasurementConditionFactorId == targetConditionFactor.Id);
                                if (sourceConditionFactor == null) throw new BusinessException(Message.NotFoundException_ConditionFactor_Not_Found);

                                if (sourceConditionFactor.MeasurementConditionFactorId.IsNullOrDefault())
                                {
                                    targetMeasurement.MeasurementCondition.MeasurementConditionFactors.Add(sourceConditionFactor.Create(targetMeasurement.MeasurementCondition.Id));
                                }
                                else
                                {
                                    targetConditionFactor.Update(sourceConditionFactor.FactorId, sourceConditionFactor.FactorName, sourceConditionFactor.FactorValue, sourceConditionFactor.FactorUom);
                                }
                            }

                            // A condition can be shared by several measurements, so a new factor is added
                            // only while the condition has no factor of that kind yet.
                            foreach (var newConditionFactor in sourcePoint.MeasurementConditionFactors.Where(item => item.MeasurementConditionFactorId.IsNullOrDefault()
                                         && targetMeasurement.MeasurementCondition.MeasurementConditionFactors.All(factor => factor.FactorId != item.FactorId)))
                            {
                                // Each new source factor is created for this measurement's
                                // condition, and the FactorId check above keeps a second copy of
                                // the same kind out.
                                targetMeasurement.MeasurementCondition.MeasurementConditionFactors.Add(newConditionFactor.Create(targetMeasurement.MeasurementCondition.Id));
                            }
                        }
                    }

                    // Map measurement fields
                    foreach (var targetMeasurementField in targetSet.MeasurementFields)
                    {
                        // Fields are matched by the field id, and name, type and value are copied
                        // across.
                        var sourceMeasurementField = sourceSet.MeasurementFields.FirstOrDefault(item => item.FieldId == targetMeasurementField.Id);
                        if (sourceMeasurementField == null) throw new BusinessException(Message.NotFoundException_MeasurementField_Not_Found);

                        targetMeasurementField.Update(sourceMeasurementField.Name, sourceMeasurementField.Type, sourceMeasurementField.Value);
                    }
                }

                // The batch is stamped as commenced by the current employee at the client's local
                // time once all its sets are mapped.
                targetBatch.CommencedById = _measurementContext.Employee.Id;
                targetBatch.CommencedOn = _measurementContext.ClientLocalTime;
            }

            // One save stores the whole form, and it runs only when every level found its source.
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Determines whether this instance has measurements.
        /// </summary>
        /// <param name="measurementBatchId">The measurement batch ID.</param>
        /// <returns>An awaitable <see cref="Task"/> object.</returns>
        public Task<bool> HasMeasurementsAsync(int measurementBatchId)
        {
            // Existence is checked with the same batch specification the batch reset uses.
            var specification = new MeasurementInMeasurementBatchSpecification(measurementBatchId);
            return _uow.MeasurementRepository.HasMeasurementsAsync(specification);
        }
        /// <summary>
        /// Calculates a measurement from its stored readings: the statistics of the readings, each
        /// one passed through its conversion rule, the hysteresis, the CMC, the uncertainty, the
        /// matching tolerance with its accuracy class, the guard band and the result; then saves
        /// the model onto the measurement.
        /// </summary>
        public async Task CalculateMeasurementAsync(
            MeasurementModel measurementModel,
            MeasurementFormInfo measurementForm,
            RoundingTypeParameters roundingTypeParameters,
            List<MeasurementCalculationParameterView> parameters,
            UncertaintyModel uncertaintyModel = null,
            bool updateTechnician = true)
        {
            // The form's reading entry logic decodes the stored Values into readings. The entries
            // drawn from them drive every statistic below, while the decoded values still go to
            // the interpreter.
            var readingEntryLogic = ReadingEntryLogicFactory.Create(measurementForm.ReadingEntryLogic, measurementForm.ReadingEntryMath, measurementForm.DoubleSubstitutionSequence);
            var values = readingEntryLogic.Deserialize(measurementModel.Values, measurementForm.Readings);
            var entries = values.GetActualEntries(measurementForm.Readings);

            // A calculated expected value wins; otherwise MeasurementMath.GetExpectedValue chooses
            // between nominal and expected value according to UseExpectedValue.
            var expectedValue = measurementForm.CalculatedExpectedValue
                ?? (double?)MeasurementMath.GetExpectedValue(measurementForm.Nominal, measurementForm.ExpectedValue, measurementForm.UseExpectedValue);

            // Example with entries 10.0, 10.2 and 10.1: the mean is 10.1. The squared deviations
            // 0.01, 0.01 and 0 divided by 2 give 0.01, so sd is 0.1, and cv is 0.1 / 10.1 × 100,
            // about 0.99. With no entries every statistic is null.
            double? mean = entries.Any() ? entries.Average() : (double?)null;
            // Sample standard deviation; one reading has no spread.
            double? sd = entries.Count > 1 ? Math.Sqrt(entries.Sum(item => Math.Pow(item - mean.Value, 2)) / (entries.Count - 1)) : (double?)null;
            // CV stays null when the mean is zero or null, so there is no division by zero; the
            // absolute mean keeps CV positive for negative readings.
            double? cv = sd.HasValue && mean.GetValueOrDefault() != 0 ? sd / Math.Abs(mean.Value) * 100 : null;

            // In the same example, max is 10.2, min is 10.0, range is 0.2 and delta is the larger
            // of 0.2 and 0.1, that is 0.2.
            measurementModel.MaxValue = entries.Any() ? entries.Max() : (double?)null;
            measurementModel.MinValue = entries.Any() ? entries.Min() : (double?)null;
            measurementModel.Range = measurementModel.MaxValue - measurementModel.MinValue;
            // Delta is the largest difference between two successive readings.
            measurementModel.Delta = entries.Count > 1 ? entries.Zip(entries.Skip(1), (first, second) => Math.Abs(second - first)).Max() : (double?)null;
            // Error uses the raw mean. With an expected value of 10.0 the example gives 0.1, and a
            // null mean or null expected value makes it null.
            measurementModel.Error = mean - expectedValue;

            // One interpreter serves the mean, SD and CV and later TOL and TUR, so every
            // conversion rule sees the same raw statistics and parameters.
            var interpreter = new MeasurementExpressionInterpreter(new MeasurementExpressionSettingBuilder(roundingTypeParameters, parameters)
                .SetCalculatedExpectedValue(expectedValue)
                .SetMean(mean)
                .SetStandardDeviation(sd)
                .SetError(measurementModel.Error)
                .SetValues(values)
                .Build());

            // Each statistic keeps its raw value beside the converted one, with the rule's decimal
            // places and the variables it found empty.
            var meanResult = interpreter.InterpretExpression(measurementForm.MeanValueConversionRule, mean);
            measurementModel.MeanRaw = mean;
            measurementModel.Mean = meanResult.Value;
            measurementModel.MeanDecimalPlaces = meanResult.DecimalPlaces;
            measurementModel.MeanErrors = meanResult.EmptyVariables;

            var sdResult = interpreter.InterpretExpression(measurementForm.StandardDeviationConversionRule, sd);
            measurementModel.SDRaw = sd;
            measurementModel.SD = sdResult.Value;
            measurementModel.SDDecimalPlaces = sdResult.DecimalPlaces;
            measurementModel.SDErrors = sdResult.EmptyVariables;

            var cvResult = interpreter.InterpretExpression(measurementForm.CoefficientOfVariationConversionRule, cv);
            measurementModel.CVRaw = cv;
            measurementModel.CV = cvResult.Value;
            measurementModel.CVDecimalPlaces = cvResult.DecimalPlaces;
            measurementModel.CVErrors = cvResult.EmptyVariables;

            // Hysteresis uses the converted Mean, so it must come after the mean conversion; a
            // measurement without a channel is matched as channel 0.
            measurementModel.Hysteresis = (decimal?)(await CalculateHysteresisAsync(measurementForm, measurementModel.Channel.GetValueOrDefault(), measurementModel.Mean)).Value;

            // The CMC step must follow the statistics because ComposeCmcParametersAsync reads
            // Mean, SD and Error from this model.
            var (cmcValue, cmcComment) = await FindCmcAsync(measurementForm, measurementModel, _measurementContext.ClientLocalTime);
            measurementModel.CMC = cmcValue;
            measurementModel.CMCComments = cmcComment;

            // A given uncertainty model is used as is; otherwise one is calculated only when there
            // is a mean. The budget id falls back from the measurement to the form and then to a
            // lookup by reference standard tool, and the chosen id is stored on the model.
            if (uncertaintyModel == null && mean.HasValue)
            {
                var uncertaintyBudgetId = measurementModel.UncertaintyBudgetId ?? measurementForm.UncertaintyBudgetId
                    ?? await _uncertaintyService.FindUncertaintyBudgetAsync(measurementForm.ReferenceStandardToolId, measurementForm, measurementModel);
                measurementModel.UncertaintyBudgetId = uncertaintyBudgetId;
                uncertaintyModel = await _uncertaintyService.CalculateUncertaintyAsync(measurementModel, measurementForm, uncertaintyBudgetId, measurementModel.Mean, (decimal?)expectedValue, measurementModel.SD);
            }

            // MU and CalculatedUncertainty both hold the display uncertainty as a double, and both
            // are null when there is no uncertainty model, which leaves TUR and the guard band
            // empty in ApplyTolerance.
            measurementModel.DisplayUncertainty = uncertaintyModel?.DisplayUncertainty;
            measurementModel.MU = uncertaintyModel?.DisplayUncertainty.ToNullableDouble();
            measurementModel.CalculatedUncertainty = measurementModel.MU;

            // ApplyTolerance reads MU and the converted mean, which is why it runs after the
            // uncertainty step.
            ApplyTolerance(measurementModel, measurementForm, interpreter);

            // With updateTechnician false, the previous updater and update time on the model are
            // kept.
            if (updateTechnician)
            {
                measurementModel.UpdatedById = _measurementContext.Employee.Id;
                measurementModel.UpdatedBy = _measurementContext.Employee.AliasFullName;
                measurementModel.UpdatedOn = _measurementContext.ClientLocalTime;
            }

            // The save here is what makes every recalculation path persist its result.
            await UpdateMeasurementModelAsync(measurementModel);
        }

        /// <summary>
        /// Tolerances are tried in their evaluation order; the first whose limits hold the mean
        /// gives the accuracy class and the pass, otherwise the first one is reported and the
        /// measurement fails. The guard band narrows the limits by the uncertainty on each side.
        /// </summary>
        private static void ApplyTolerance(MeasurementModel measurementModel, MeasurementFormInfo measurementForm, MeasurementExpressionInterpreter interpreter)
        {
            // Tolerances with neither limit are dropped, and a null list counts as empty. Ties in
            // EvaluationOrder keep their listed order because OrderBy is stable.
            var tolerances = (measurementForm.MeasurementFormTolerances ?? new List<MeasurementPointToleranceModel>())
                .Where(item => item.ToleranceMinimum.HasValue || item.ToleranceMaximum.HasValue)
                .OrderBy(item => item.EvaluationOrder)
                .ToList();

            // Without a converted mean or a usable tolerance the result is Pending, and the
            // accuracy class, TOL, TUR and guard band fields are not written.
            if (!measurementModel.Mean.HasValue || !tolerances.Any())
            {
                measurementModel.Result = MeasurementResult.Pending;
                return;
            }

            var mean = measurementModel.Mean.Value;
            // A missing limit is replaced by decimal.MinValue or decimal.MaxValue, so that side is
            // open. Example: bands 9.9 to 10.1 and then 9.5 to 10.5 with mean 10.3; the first does
            // not hold it and the second does, so the second gives the class and the measurement
            // passes.
            var tolerance = tolerances.FirstOrDefault(item => MeasurementMath.IsValidMean(mean, item.ToleranceMinimum ?? decimal.MinValue, item.ToleranceMaximum ?? decimal.MaxValue));
            var passed = tolerance != null;
            // With no match, the first tolerance in evaluation order supplies the class and limits
            // reported for the failed measurement.
            tolerance ??= tolerances.First();

            measurementModel.AccuracyClass = tolerance.AccuracyClass;
            measurementModel.AccuracyClassMin = tolerance.ToleranceMinimum;
            measurementModel.AccuracyClassMax = tolerance.ToleranceMaximum;

            // TOL is the half width of the tolerance band; TUR compares the whole band with the
            // expanded uncertainty on both sides.
            double? tol = (double?)(tolerance.ToleranceMaximum - tolerance.ToleranceMinimum) / 2;
            // Example: limits 9.5 and 10.5 give tol 0.5. If either limit is null, the nullable
            // subtraction makes tol null, and the TOL rule gets null.
            var tolResult = interpreter.InterpretExpression(measurementForm.TolConversionRule, tol);
            measurementModel.TOLRaw = tol;
            measurementModel.TOL = tolResult.Value;
            measurementModel.TOLDecimalPlaces = tolResult.DecimalPlaces;
            measurementModel.TOLErrors = tolResult.EmptyVariables;

            // With MU 0.2, tur is 0.5 / 0.2 = 2.5. A null or zero MU leaves tur null, since the
            // nullable comparison is then false.
            double? tur = measurementModel.MU > 0 ? tol / measurementModel.MU : null;
            var turResult = interpreter.InterpretExpression(measurementForm.TurConversionRule, tur);
            measurementModel.TURRaw = tur;
            measurementModel.TUR = turResult.Value;
            measurementModel.TURDecimalPlaces = turResult.DecimalPlaces;
            measurementModel.TURErrors = turResult.EmptyVariables;

            var mu = (decimal?)measurementModel.MU;
            // The guard band exists only when MU and both limits are present and moving each limit
            // inward by MU still leaves min ≤ max. Example: 9.5 + 0.2 = 9.7 and 10.5 - 0.2 = 10.3,
            // so it holds; with MU 0.6 it would give 10.1 against 9.9 and be invalid.
            measurementModel.GuardBandIsValid = mu.HasValue && tolerance.ToleranceMinimum.HasValue && tolerance.ToleranceMaximum.HasValue
                && tolerance.ToleranceMinimum + mu <= tolerance.ToleranceMaximum - mu;
            if (measurementModel.GuardBandIsValid == true)
            {
                measurementModel.GuardBandMin = tolerance.ToleranceMinimum + mu;
                measurementModel.GuardBandMax = tolerance.ToleranceMaximum - mu;
                measurementModel.GuardBandResult = MeasurementMath.IsValidMean(mean, measurementModel.GuardBandMin.Value, measurementModel.GuardBandMax.Value);
                // The guard band text is formatted with the mean's decimal places.
                measurementModel.GuardBandString = MeasurementMath.GetMinMaxString(measurementModel.GuardBandMin.Value, measurementModel.GuardBandMax.Value, measurementModel.MeanDecimalPlaces);
            }
            else
            {
                // The guard band fields are cleared, so a value from an earlier calculation does
                // not remain.
                measurementModel.GuardBandMin = null;
                measurementModel.GuardBandMax = null;
                measurementModel.GuardBandResult = null;
                measurementModel.GuardBandString = null;
            }

            // Passed or Failed depends only on the tolerance match; GuardBandResult is stored on
            // its own and does not change it.
            measurementModel.Result = passed ? MeasurementResult.Passed : MeasurementResult.Failed;
        }

        /// <summary>
        /// The rounding parameters a conversion rule may name: the point's decimal places (or its
        /// set's) and the tool resolution; reading rounding also gets the unit scale factor.
        /// </summary>
        public async Task<RoundingTypeParameters> PullRoundingTypeParametersAsync(MeasurementFormInfo measurementForm, bool includeReadingRoundingTypeParameters = false)
        {
            // The point's decimal places and tool resolution are always included; @ScaleFactor is
            // added only when reading rounding is asked for.
            var result = await PullRoundingTypeParametersAsync(measurementForm.MeasurementPointId);

            if (includeReadingRoundingTypeParameters)
            {
                result.Parameters.Add(new MeasurementCalculationParameterView
                {
                    ParameterName = "@ScaleFactor",
                    Value = await _uow.MeasurementPointRepository.GetParameterConversionScaleFactorAsync(measurementForm.MeasurementPointId)
                });
            }

            return result;
        }

        public Task<RoundingTypeParameters> GetRoundingTypeParametersAsync<T>(T model) where T : BaseConversionModel
        {
            // Conversion models reuse the point-based lookup, so they never get @ScaleFactor.
            return PullRoundingTypeParametersAsync(model.MeasurementPointId);
        }

        private async Task<RoundingTypeParameters> PullRoundingTypeParametersAsync(int measurementPointId)
        {
            // @DecimalPlaces comes from the point, falling back to its set as the repository
            // method's name says; @ToolResolution comes from the point's tool.
            var result = new RoundingTypeParameters();
            result.Parameters.Add(new MeasurementCalculationParameterView
            {
                ParameterName = "@DecimalPlaces",
                Value = await _uow.MeasurementPointRepository.GetDecimalPlacesWithFallbackToSetAsync(measurementPointId)
            });
            result.Parameters.Add(new MeasurementCalculationParameterView
            {
                ParameterName = "@ToolResolution",
                Value = await _uow.MeasurementPointRepository.GetToolResolutionAsync(measurementPointId)
            });
            return result;
        }

        /// <summary>
        /// The values a measurement formula may name: the point's measurement fields, the
        /// environment conditions, the tool ranges' resolution and uncertainty and, for reading
        /// conversion, the tool range attributes.
        /// </summary>
        public async Task<List<MeasurementCalculationParameterView>> ComposeMeasurementParametersAsync(MeasurementFormInfo measurementForm, bool includeReadingConversionRule = false)
        {
            // Each field becomes @ plus its FieldId. A value that parses, such as '12.5', is
            // numeric, and a blank one is typed numeric regardless; any other text, such as 'abc',
            // becomes a text parameter.
            var parameters = (measurementForm.MeasurementFormFields ?? new List<MeasurementFieldView>())
                .Select(item => new MeasurementCalculationParameterView
                {
                    ParameterName = $"@{item.FieldId}",
                    Text = item.Value,
                    Value = DoubleUtil.ToNullableDecimal(item.Value),
                    ValueType = DoubleUtil.ToNullableDecimal(item.Value).HasValue || item.Value.IsNullOrWhiteSpace() ? CustomFieldType.NumericDecimal : CustomFieldType.Text
                })
                .ToList();

            // Point parameters are appended after the fields, so a field and a factor with the
            // same name both end up in the list, the field first.
            parameters.AddRange(await ComposePointParametersAsync(measurementForm.MeasurementPointId, includeReadingConversionRule));

            return parameters;
        }

        public Task<List<MeasurementCalculationParameterView>> GetMeasurementParametersAsync<T>(T model) where T : BaseConversionModel
        {
            // Conversion models get condition factors and tool ranges only, never the tool range
            // attributes.
            return ComposePointParametersAsync(model.MeasurementPointId, false);
        }

        private async Task<List<MeasurementCalculationParameterView>> ComposePointParametersAsync(int measurementPointId, bool includeAttributes)
        {
            // Condition factors become @ plus FactorId, with their numeric value and no text.
            var parameters = (await _uow.MeasurementConditionRepository.GetConditionFactorViewsByPointAsync(measurementPointId))
                .Select(item => new MeasurementCalculationParameterView { ParameterName = $"@{item.FactorId}", Value = item.FactorValue })
                .ToList();

            foreach (var toolRange in await _uow.MeasurementPointToolRangeRepository.GetToolRangeParameterViewsAsync(measurementPointId))
            {
                // Each tool range adds a resolution and an uncertainty parameter; Secondary ranges
                // use the @Tool2 prefix and every other type @Tool, so two ranges of one kind add
                // two entries with the same name.
                var prefix = toolRange.MeasurementToolType == MeasurementToolType.Secondary ? "@Tool2" : "@Tool";
                parameters.Add(new MeasurementCalculationParameterView { ParameterName = $"{prefix}Resolution", Value = toolRange.ToolResolution });
                parameters.Add(new MeasurementCalculationParameterView { ParameterName = $"{prefix}Uncertainty", Value = toolRange.ToolUncertainty });
            }

            if (includeAttributes)
            {
                // Attributes are named by their own Name; unlike fields, a blank value is not
                // forced to numeric here.
                parameters.AddRange((await _uow.MeasurementPointToolRangeRepository.GetPointToolRangeAttributeViewsAsync(measurementPointId))
                    .Select(item => new MeasurementCalculationParameterView
                    {
                        ParameterName = $"@{item.Name}",
                        Text = item.Value,
                        Value = DoubleUtil.ToNullableDecimal(item.Value),
                        ValueType = DoubleUtil.ToNullableDecimal(item.Value).HasValue ? CustomFieldType.NumericDecimal : CustomFieldType.Text
                    }));
            }

            return parameters;
        }

        /// <summary>
        /// The measurement's parameters plus its own results, so CMC expressions and
        /// clarifications can name the mean, deviation, error and expected value.
        /// </summary>
        private async Task<List<MeasurementCalculationParameterView>> ComposeCmcParametersAsync(MeasurementFormInfo measurementForm, MeasurementModel measurementModel, List<CmcView> cmcViews)
        {
            // Starts from the full measurement parameters, then adds the model's converted Mean,
            // SD and Error and the form's calculated expected value as decimal? under the
            // interpreter's own variable names.
            var parameters = await ComposeMeasurementParametersAsync(measurementForm);

            parameters.Add(new MeasurementCalculationParameterView { ParameterName = MeasurementExpressionInterpreter.MeanVariable, Value = (decimal?)measurementModel.Mean });
            parameters.Add(new MeasurementCalculationParameterView { ParameterName = MeasurementExpressionInterpreter.StandardDeviationVariable, Value = (decimal?)measurementModel.SD });
            parameters.Add(new MeasurementCalculationParameterView { ParameterName = MeasurementExpressionInterpreter.ErrorVariable, Value = (decimal?)measurementModel.Error });
            parameters.Add(new MeasurementCalculationParameterView { ParameterName = MeasurementExpressionInterpreter.CalculatedExpectedValueVariable, Value = (decimal?)measurementForm.CalculatedExpectedValue });

            return parameters;
        }
    }
}
