/*
 * Adjusts the precision and result settings of measurement sets, then saves them. Each update
 * method follows the same pattern. It loads the sets through the unit of work, edits the returned
 * entities in memory, and saves every change with one CompleteAsync call at the end. Early returns
 * skip that save. The batch-scoped overloads match sets to descriptors by set id. The id-array
 * overload first checks modify rights on the related service orders and only ever raises decimal
 * places. PreSelectDecimalPlacesAsync derives decimal places from tool attributes instead of
 * taking them from the caller.
 */
using AutoMapper;
using Sydabex.Core.Lib;
using Sydabex.Core.Lib.Authorize.Enums;
using Sydabex.Core.Lib.Authorize.Factories;
using Sydabex.Core.Lib.Authorize.Models;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Measurements.DecimalPlaces;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Service.Context;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Measurements
{
    public sealed class MeasurementSetService : IMeasurementSetService
    {
        private readonly IMeasurementUnitOfWork _uow;
        /// <summary>
        /// Supplies the current company, whose id is the one checked against each service order's
        /// modify rights.
        /// </summary>
        private readonly IMeasurementContext _measurementContext;
        private readonly IMapper _mapper;

        public MeasurementSetService(IMeasurementUnitOfWork uow, IMeasurementContext measurementContext, IMapper mapper)
        {
            _uow = uow;
            _measurementContext = measurementContext;
            _mapper = mapper;
        }

        /// <summary>
        /// Wraps the single id and value in a one-element descriptor list and delegates to the
        /// descriptor overload, so the same batch filter and save apply.
        /// </summary>
        public async Task UpdateDecimalPlacesAsync(int measurementBatchId, int measurementSetId, int decimalPlaces)
        {
            var descriptors = new List<MeasurementSetDescriptor>
            {
                new MeasurementSetDescriptor { MeasurementSetId = measurementSetId, DecimalPlaces = decimalPlaces }
            };

            await UpdateDecimalPlacesAsync(descriptors, measurementBatchId);
        }

        /// <summary>
        /// Only sets the repository returns for this batch are changed; descriptor ids it does not
        /// return are ignored. Each set is matched by a linear search over the descriptors.
        /// </summary>
        public async Task UpdateDecimalPlacesAsync(ICollection<MeasurementSetDescriptor> descriptors, int measurementBatchId)
        {
            var measurementSetIds = descriptors.Select(item => item.MeasurementSetId).ToArray();
            var measurementSets = await _uow.MeasurementSetRepository.GetMeasurementSetsAsync(measurementSetIds, measurementBatchId);

            foreach (var measurementSet in measurementSets)
            {
                // If two descriptors share a set id, the first one in the collection wins.
                var descriptor = descriptors.FirstOrDefault(item => item.MeasurementSetId == measurementSet.Id);
                if (descriptor != null)
                {
                    measurementSet.DecimalPlaces = descriptor.DecimalPlaces;
                }
            }

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Unlike the batch overloads, this one never lowers precision. Example with a requested 3:
        /// a set holding 2 becomes 3, a set holding 4 stays 4, and a set with no value becomes 3.
        /// </summary>
        public async Task UpdateDecimalPlacesAsync(int[] measurementSetIds, int decimalPlaces)
        {
            var orderViews = await _uow.ServiceOrderRepository.GetOrderStatusViewsAsync(measurementSetIds);
            var currentCompanyId = _measurementContext.Company.Id;

            // One order that the current company cannot modify aborts the whole update without
            // saving. All returns true on an empty sequence, so when no order views come back the
            // update proceeds.
            var canModify = orderViews.All(item => AuthorizeFulfilmentFactory.Create(_mapper.Map<ServiceOrderAuthorizeModel>(item), AuthorizeType.SERVICE_ORDER).CanModify(currentCompanyId));

            if (!canModify)
            {
                return;
            }

            var measurementSets = await _uow.MeasurementSetRepository.GetMeasurementSetsAsync(measurementSetIds);
            // A null result ends the call without saving.
            if (measurementSets == null)
            {
                return;
            }

            foreach (var measurementSet in measurementSets)
            {
                // A lifted comparison with a null DecimalPlaces yields false, so the HasValue test
                // is what lets unset sets receive the value.
                if (measurementSet.DecimalPlaces < decimalPlaces || !measurementSet.DecimalPlaces.HasValue)
                {
                    measurementSet.DecimalPlaces = decimalPlaces;
                }
            }

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Mirrors the descriptor overload for decimal places, but copies SignificantFigures
        /// instead.
        /// </summary>
        public async Task UpdateSignificantFiguresAsync(ICollection<MeasurementSetDescriptor> descriptors, int measurementBatchId)
        {
            var measurementSetIds = descriptors.Select(item => item.MeasurementSetId).ToArray();
            var measurementSets = await _uow.MeasurementSetRepository.GetMeasurementSetsAsync(measurementSetIds, measurementBatchId);

            foreach (var measurementSet in measurementSets)
            {
                var descriptor = descriptors.FirstOrDefault(item => item.MeasurementSetId == measurementSet.Id);
                if (descriptor != null)
                {
                    measurementSet.SignificantFigures = descriptor.SignificantFigures;
                }
            }

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Read-only pass-through to the repository; nothing is saved.
        /// </summary>
        public async Task<List<DecimalPlacesView>> GetDecimalPlacesViewsByPointsAsync(int[] measurementPointIds)
        {
            return await _uow.MeasurementSetRepository.GetDecimalPlacesViewsByPointsAsync(measurementPointIds);
        }

        public async Task UpdateCustomFieldResultAsync(int measurementSetId, CustomFieldResult customFieldResult)
        {
            // If FindAsync returns null, the assignment below throws before anything is saved.
            var measurementSet = await _uow.MeasurementSetRepository.FindAsync(measurementSetId);

            measurementSet.CustomFieldResult = customFieldResult;

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Returns without saving when there are no point ids, no decimal-places views, no fallback
        /// tool attributes, or no best matches.
        /// </summary>
        public async Task PreSelectDecimalPlacesAsync(int[] measurementPointIds)
        {
            if (!measurementPointIds.Any())
            {
                return;
            }

            var measurementDecimalPlacesViews = await _uow.MeasurementSetRepository.GetToolAttributeDecimalPlacesByPointsAsync(measurementPointIds);

            if (!measurementDecimalPlacesViews.Any())
            {
                return;
            }

            var decimalPlacesModel = new ToolDecimalPlacesModel(measurementDecimalPlacesViews);

            // The model built from the views supplies the tool ids and attribute names used for
            // the fallback attribute lookup.
            var toolAttributes = await _uow.ToolAttributeRepository.GetToolFallbackAttributeViewsAsync(decimalPlacesModel.GetToolIds(), decimalPlacesModel.GetAttributeNames());

            if (!toolAttributes.Any())
            {
                return;
            }

            var bestMatchDecimalPlaces = decimalPlacesModel.GetBestMatchDecimalPlaces(toolAttributes);
            if (!bestMatchDecimalPlaces.Any())
            {
                return;
            }

            // Each best-match entry's key is a measurement set id, and its value is the decimal
            // places to assign.
            var measurementSetIds = bestMatchDecimalPlaces.Select(item => item.Key).ToArray();

            var measurementSets = await _uow.MeasurementSetRepository.GetMeasurementSetsAsync(measurementSetIds);
            foreach (var measurementSet in measurementSets)
            {
                // First throws if a loaded set has no matching key. The value found overwrites the
                // set's decimal places unconditionally, whether it is lower or higher.
                var decimalPlace = bestMatchDecimalPlaces.Where(item => item.Key == measurementSet.Id).Select(item => item.Value).First();

                measurementSet.DecimalPlaces = decimalPlace;
            }

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Copies both fields from one descriptor. The ids are passed as a lazy sequence rather
        /// than a materialized array.
        /// </summary>
        public async Task UpdateDecimalPlacesAndSignificantFiguresAsync(IReadOnlyCollection<MeasurementSetDescriptor> descriptors, int measurementBatchId)
        {
            var measurementSetIds = descriptors.Select(item => item.MeasurementSetId);
            var measurementSets = await _uow.MeasurementSetRepository.GetMeasurementSetsAsync(measurementSetIds, measurementBatchId);

            foreach (var measurementSet in measurementSets)
            {
                var descriptor = descriptors.FirstOrDefault(item => item.MeasurementSetId == measurementSet.Id);
                if (descriptor != null)
                {
                    measurementSet.DecimalPlaces = descriptor.DecimalPlaces;
                    measurementSet.SignificantFigures = descriptor.SignificantFigures;
                }
            }

            await _uow.CompleteAsync();
        }
    }
}
