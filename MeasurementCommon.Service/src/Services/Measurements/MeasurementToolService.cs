/*
 * Attaches measurement tools to service order items and measurement points, and keeps them in
 * step: main tools in the primary or secondary role, auxiliary tools, and additional tools whose
 * MainMeasurementToolId links them to a main tool. All reads and writes go through one unit of
 * work, and changes reach storage only when CompleteAsync is called, so several methods make many
 * changes and then save once. The two preselection methods walk the batch's preselect views per
 * measurement set and per tool type and parameter group, and call the upsert methods to pick tools
 * from employee selection rules or from asset tool preferences. Other methods build tool range
 * choices with unit conversion, delete a tool while promoting one of its additional tools, search
 * assets, reset selection rules, and publish MediatR events after some changes.
 */
using AutoMapper;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Domain.Models.Tools;
using MeasurementCommon.Resources;
using MeasurementCommon.Service.Communications.Events.Measurements;
using MeasurementCommon.Service.Communications.Events.MeasurementTools;
using MeasurementCommon.Service.Context;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Descriptors.Base;
using MeasurementCommon.Service.Extensions;
using MeasurementCommon.Service.Extensions.MeasurementTool;
using MeasurementCommon.Service.Models.Measurements;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Service.Services.Tools.Descriptors;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MeasurementCommon.Storage.Repositories.Tools.Filters;
using MeasurementCommon.Storage.Specifications.MeasurementTools;
using MeasurementCommon.Storage.Specifications.Measurements;
using Sydabex.Core.Lib.Calculation;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Exceptions;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Core.Shared.Filters;
using Sydabex.Core.Shared.Models.Measurements;
using Sydabex.Core.Shared.Utils;
using Sydabex.Core.Shared.Views;
using Sydabex.Data.Views.ToolRange;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Message = MeasurementCommon.Resources.Message;

namespace MeasurementCommon.Service.Services.Measurements
{
    /// <summary>
    /// Holds no state of its own beyond the four injected dependencies. Public methods call each
    /// other, and the preselection methods depend on the upsert methods saving before they return.
    /// </summary>
    public sealed class MeasurementToolService : IMeasurementToolService
    {
        /// <summary>
        /// Every repository read and write goes through this unit of work. Entities added, changed
        /// or removed through its repositories are persisted by the CompleteAsync calls in each
        /// method.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;
        /// <summary>
        /// Supplies the current company, employee and client local time. These scope tool lookups,
        /// selection rules and preference filters.
        /// </summary>
        private readonly IMeasurementContext _measurementContext;
        /// <summary>
        /// Publishes notification events once tools or their point assignments have changed.
        /// </summary>
        private readonly MediatR.IMediator _mediator;
        /// <summary>
        /// Maps between tool views, descriptors and search models. It also copies an update
        /// descriptor onto an existing tool record in place.
        /// </summary>
        private readonly IMapper _mapper;

        public MeasurementToolService(IMeasurementUnitOfWork uow, IMeasurementContext measurementContext, MediatR.IMediator mediator, IMapper mapper)
        {
            _uow = uow;
            _measurementContext = measurementContext;
            _mediator = mediator;
            _mapper = mapper;
        }

        #region Measurement Tool

        /// <summary>
        /// Creates or updates one main (non-auxiliary) measurement tool for an order item. When the
        /// descriptor selects a tool and a matching main record of the same type already exists,
        /// that record is overwritten from the descriptor and saved. In every other case a new
        /// record is added and saved. Either way the saved entity is returned, and preselection
        /// then uses its Id to link measurement points.
        /// </summary>
        public async Task<MeasurementTool> UpsertMeasurementToolAsync(int serviceOrderItemId, ChangeToolDescriptor descriptor)
        {
            // Starts as an empty view so the add path below can read location fields even when no
            // tool is selected. The repository call may replace it with null, and the
            // null-conditional reads below handle that case.
            var measurementToolExtendView = new MeasurementToolExtendView();

            if (descriptor.IsToolSelected())
            {
                // A null NewToolId is passed on as 0 to the lookups below.
                var newToolId = descriptor.NewToolId ?? 0;

                // Station, location, room and site are always taken from this view and never from
                // the descriptor.
                measurementToolExtendView = await _uow.MeasurementToolRepository.GetMeasurementToolExtendViewByToolAsync(newToolId);

                var notAuxiliaryMeasurementToolSpecification = new NotAuxiliaryMeasurementToolSpecification();
                var measurementTooltByToolSpecification = new MeasurementToolByToolSpecification(newToolId);
                var orderItemMeasurementToolSpecification = new OrderItemMeasurementToolSpecification(serviceOrderItemId);
                var measurementToolTypeMeasurementToolSpecification = new MeasurementToolTypeMeasurementToolSpecification(descriptor.MeasurementToolType);
                var measurementToolWithoutMainMeasurementToolSpecification = new MeasurementToolWithoutMainMeasurementToolSpecification();

                // All five specifications must hold. A match is therefore a non-auxiliary record
                // of the requested type, for this tool on this order item, that is not chained to
                // a main tool. Additional tools linked to a main record are never matched or
                // updated here.
                var dbMeasurementTool = await _uow.MeasurementToolRepository.GetMeasurementToolAsync(measurementTooltByToolSpecification
                    .And(orderItemMeasurementToolSpecification)
                    .And(notAuxiliaryMeasurementToolSpecification)
                    .And(measurementToolTypeMeasurementToolSpecification)
                    .And(measurementToolWithoutMainMeasurementToolSpecification));

                if (dbMeasurementTool != null)
                {
                    // The existing record keeps its Id and type. Only descriptor data and location
                    // fields change, and the two service dates go through their Update methods
                    // instead of direct assignment.
                    dbMeasurementTool.Manufacturer = descriptor.Manufacturer;
                    dbMeasurementTool.ManufacturerPartNumber = descriptor.ManufacturerPartNumber;
                    dbMeasurementTool.SerialNumber = descriptor.SerialNumber;
                    dbMeasurementTool.EquipmentId = descriptor.EquipmentId;
                    dbMeasurementTool.UpdateNextServiceDate(descriptor.NextServiceDate);
                    dbMeasurementTool.UpdateLastServiceDate(descriptor.LastServiceDate);
                    dbMeasurementTool.CalibratedBy = descriptor.CalibratedBy;
                    dbMeasurementTool.ToolName = descriptor.ToolName;
                    dbMeasurementTool.ToolDescription = descriptor.ToolDescription;
                    dbMeasurementTool.ToolTypeName = descriptor.ToolTypeName;
                    dbMeasurementTool.CertificateNumber = descriptor.CertificateNumber;
                    dbMeasurementTool.AssetUser = descriptor.AssetUser;
                    dbMeasurementTool.AssetTag = descriptor.AssetTag;
                    dbMeasurementTool.ToolStation = measurementToolExtendView?.ToolStation;
                    dbMeasurementTool.ToolLocation = measurementToolExtendView?.ToolLocation;
                    dbMeasurementTool.ToolRoom = measurementToolExtendView?.ToolRoom;
                    dbMeasurementTool.ToolSite = measurementToolExtendView?.ToolSite;
                    dbMeasurementTool.MainMeasurementToolId = null;

                    // The update is saved and returned immediately, so the add path below never
                    // runs for an existing record.
                    await _uow.CompleteAsync();

                    return dbMeasurementTool;
                }
            }

            // Reached when no tool is selected or no matching record exists. The new record is
            // non-auxiliary, has no main tool link, and takes its type from the descriptor. ToolId
            // stays null when the descriptor has no NewToolId.
            var newMeasurementTool = new MeasurementTool
            {
                ToolId = descriptor.NewToolId,
                Manufacturer = descriptor.Manufacturer,
                ManufacturerPartNumber = descriptor.ManufacturerPartNumber,
                SerialNumber = descriptor.SerialNumber,
                EquipmentId = descriptor.EquipmentId,
                NextServiceDate = descriptor.NextServiceDate,
                CalibratedBy = descriptor.CalibratedBy,
                LastServiceDate = descriptor.LastServiceDate,
                ToolName = descriptor.ToolName,
                ToolDescription = descriptor.ToolDescription,
                ToolTypeName = descriptor.ToolTypeName,
                ServiceOrderItemId = serviceOrderItemId,
                IsAuxiliary = false,
                CertificateNumber = descriptor.CertificateNumber,
                AssetTag = descriptor.AssetTag,
                AssetUser = descriptor.AssetUser,
                ToolLocation = measurementToolExtendView?.ToolLocation,
                ToolRoom = measurementToolExtendView?.ToolRoom,
                ToolSite = measurementToolExtendView?.ToolSite,
                ToolStation = measurementToolExtendView?.ToolStation,
                MeasurementToolType = descriptor.MeasurementToolType
            };

            // The save happens before the return. Callers such as PreSelectToolsAsync read the
            // returned tool's Id straight away to set point tool ids and to chain additional tools
            // to it.
            _uow.MeasurementToolRepository.Add(newMeasurementTool);
            await _uow.CompleteAsync();

            return newMeasurementTool;
        }

        /// <summary>
        /// Builds a ChangeToolDescriptor by mapping the current company's view of the tool, marks
        /// it primary only for the Primary type, and then defers to the descriptor overload. For
        /// example, toolId 42 with Secondary gives IsPrimaryTool false and MeasurementToolType
        /// Secondary, so the call either reuses a secondary main record for tool 42 on the item or
        /// adds one.
        /// </summary>
        public async Task<MeasurementTool> UpsertMeasurementToolAsync(int toolId, MeasurementToolType measurementToolType, int serviceOrderItemId)
        {
            var companyId = _measurementContext.Company.Id;
            var measurementToolView = await _uow.ToolRepository.GetMeasurementToolViewAsync(toolId, companyId);
            var descriptor = _mapper.Map<ChangeToolDescriptor>(measurementToolView);

            descriptor.IsPrimaryTool = measurementToolType == MeasurementToolType.Primary;
            descriptor.MeasurementToolType = measurementToolType;
            return await UpsertMeasurementToolAsync(serviceOrderItemId, descriptor);
        }

        /// <summary>
        /// Adds auxiliary tools to an order item and refreshes those already present. Candidate
        /// views come from the manually entered tool or from the item's non-auxiliary records,
        /// merged with the company's asset tool views. Views whose ToolId already exists on the
        /// item are updated in place; the rest become new auxiliary records. After saving, an
        /// UpsertedAuxiliaryMeasurementToolsEvent is published, but only if at least one candidate
        /// view was found.
        /// </summary>
        public async Task UpsertAuxiliaryMeasurementToolsAsync(UpsertAuxiliaryMeasurementToolsDescriptor descriptor)
        {
            var companyId = _measurementContext.Company.Id;
            var measurementToolByTools = new MeasurementToolByToolsSpecification(descriptor.ToolIds);
            var orderItemMeasurementTool = new OrderItemMeasurementToolSpecification(descriptor.ServiceOrderItemId);
            var notAuxiliaryMeasurementTool = new NotAuxiliaryMeasurementToolSpecification();

            List<MeasurementToolView> measurementToolViews;

            if (descriptor.IsManuallyEnteredTool())
            {
                // For a manually entered tool the descriptor itself is the only source view.
                // Existing item records are not queried.
                measurementToolViews = new List<MeasurementToolView> { _mapper.Map<MeasurementToolView>(descriptor) };
            }
            else
            {
                measurementToolViews = await _uow.MeasurementToolRepository
                    .GetMeasurementToolViewsAsync(measurementToolByTools.And(orderItemMeasurementTool).And(notAuxiliaryMeasurementTool));
            }

            // A null result from the tool repository is treated as an empty list, so the Union
            // below always has two sequences.
            var assetToolViews = await _uow.ToolRepository.GetMeasurementToolViewsAsync(descriptor.ToolIds, companyId)
                                 ?? new List<MeasurementToolView>();

            // Union drops equal items, then DistinctBy keeps the first view per ToolId. Because
            // the item's own views come first, they win over asset views. Example: ToolIds [5, 7],
            // the item already has tool 5, and assets return 5 and 7; the result holds the item's
            // view of 5 and the asset view of 7.
            measurementToolViews = measurementToolViews
                .Union(assetToolViews)
                .DistinctBy(item => item.ToolId)
                .ToList();

            // With no candidate views nothing is saved and no event is published.
            if (measurementToolViews.Empty())
            {
                return;
            }

            var existMeasurementToolViews = new List<MeasurementToolView>();
            var measurementToolExtendViews = new List<MeasurementToolExtendView>();

            // With no tool ids nothing can already exist. Every view then goes to the add list,
            // and location data stays empty.
            if (descriptor.AnyToolIds())
            {
                measurementToolExtendViews = await _uow.MeasurementToolRepository.GetMeasurementToolExtendViewsByToolAsync(descriptor.ToolIds);
                // This lookup has no auxiliary filter, so a tool already on the item in any role
                // counts as existing. It is updated in place instead of being added again as an
                // auxiliary tool. No main tool id is passed to the update.
                var dbMeasurementTools = await _uow.MeasurementToolRepository.GetMeasurementToolsAsync(measurementToolByTools.And(orderItemMeasurementTool));
                var existMToolIds = dbMeasurementTools.Select(item => item.ToolId).Distinct().ToArray();

                existMeasurementToolViews = measurementToolViews
                    .Where(item => existMToolIds.Contains(item.ToolId))
                    .Distinct()
                    .ToList();

                MeasurementToolExtension.UpdateMeasurementTools(dbMeasurementTools, existMeasurementToolViews, measurementToolExtendViews, null);
            }

            // These views were filtered from this same list, so Except removes exactly the ones
            // just updated. What remains is added as new records.
            var mToolViews = measurementToolViews
                .Except(existMeasurementToolViews)
                .Distinct()
                .ToList();

            var measurementTools = new List<MeasurementTool>();

            foreach (var mToolView in mToolViews)
            {
                // Location fields come from the tool's extend view. When the tool has none they
                // are left null.
                var measurementToolExtend = measurementToolExtendViews.FirstOrDefault(item => item.ToolId == mToolView.ToolId);

                measurementTools.Add(new MeasurementTool
                {
                    ToolId = mToolView.ToolId,
                    Manufacturer = mToolView.Manufacturer,
                    ManufacturerPartNumber = mToolView.ManufacturerPartNumber,
                    SerialNumber = mToolView.SerialNumber,
                    EquipmentId = mToolView.EquipmentId,
                    NextServiceDate = mToolView.NextServiceDate,
                    CalibratedBy = mToolView.CalibratedBy,
                    LastServiceDate = mToolView.LastServiceDate,
                    ToolName = mToolView.ToolName,
                    ToolDescription = mToolView.ToolDescription,
                    ToolTypeName = mToolView.ToolTypeName,
                    ServiceOrderItemId = descriptor.ServiceOrderItemId,
                    IsAuxiliary = true,
                    CertificateNumber = mToolView.CertificateNumber,
                    AssetTag = mToolView.AssetTag,
                    AssetUser = mToolView.AssetUser,
                    ToolStation = measurementToolExtend?.ToolStation,
                    ToolLocation = measurementToolExtend?.ToolLocation,
                    ToolSite = measurementToolExtend?.ToolSite,
                    ToolRoom = measurementToolExtend?.ToolRoom,
                    MeasurementToolType = MeasurementToolType.Auxiliary
                });
            }

            // The added rows are saved before the event is published, so event handlers can see
            // them.
            _uow.MeasurementToolRepository.AddRange(measurementTools);
            await _uow.CompleteAsync();

            await _mediator.Publish(new UpsertedAuxiliaryMeasurementToolsEvent(descriptor));
        }

        /// <summary>
        /// Adds additional tools for a main measurement tool and refreshes those already present.
        /// It mirrors UpsertAuxiliaryMeasurementToolsAsync, with these differences: new records are
        /// linked to descriptor.MeasurementToolId, carry the caller's primary or secondary type,
        /// stay non-auxiliary, and no event is published.
        /// </summary>
        public async Task UpsertAdditionalMeasurementToolsAsync(UpsertAdditionalMeasurementToolsDescriptor descriptor)
        {
            var companyId = _measurementContext.Company.Id;
            var measurementToolByTools = new MeasurementToolByToolsSpecification(descriptor.ToolIds);
            var orderItemMeasurementTool = new OrderItemMeasurementToolSpecification(descriptor.ServiceOrderItemId);
            var measurementToolType = new MeasurementToolTypeMeasurementToolSpecification(descriptor.MeasurementToolType);
            var measurementToolByMainMeasurementTool = new MeasurementToolByMainMeasurementToolSpecification(descriptor.MeasurementToolId);

            // Looks up views already chained to the given main tool, with the requested type, for
            // these tools on this order item.
            var measurementToolViews = await _uow.MeasurementToolRepository
                .GetMeasurementToolViewsAsync(measurementToolByTools
                    .And(orderItemMeasurementTool)
                    .And(measurementToolByMainMeasurementTool.And(measurementToolType)));

            // A null asset result becomes an empty list. As in the auxiliary method, the item's
            // own views win over asset views for the same ToolId.
            var assetToolViews = await _uow.ToolRepository.GetMeasurementToolViewsAsync(descriptor.ToolIds, companyId)
                                 ?? new List<MeasurementToolView>();

            measurementToolViews = measurementToolViews.Union(assetToolViews)
                .DistinctBy(item => item.ToolId)
                .ToList();

            // Nothing to add or update, so the method returns without saving.
            if (measurementToolViews.Empty())
            {
                return;
            }

            var existMeasurementToolViews = new List<MeasurementToolView>();
            var measurementToolExtendViews = new List<MeasurementToolExtendView>();

            // Tool ids are checked directly on the descriptor here, where the auxiliary method
            // uses its own helper.
            if (descriptor.ToolIds.IsAny())
            {
                measurementToolExtendViews = await _uow.MeasurementToolRepository.GetMeasurementToolExtendViewsByToolAsync(descriptor.ToolIds);
                // Existing records are fetched without type or main tool filters. Only views whose
                // MeasurementToolType equals the requested type count as existing. A view of
                // another type goes to the add list even if its ToolId is already on the item, so
                // one tool can get a second record in a different role.
                var dbMeasurementTools = await _uow.MeasurementToolRepository.GetMeasurementToolsAsync(measurementToolByTools.And(orderItemMeasurementTool));
                var existMToolIds = dbMeasurementTools.Select(item => item.ToolId).Distinct().ToArray();

                existMeasurementToolViews = measurementToolViews
                    .Where(item => existMToolIds.Contains(item.ToolId))
                    .Where(item => item.MeasurementToolType == descriptor.MeasurementToolType)
                    .Distinct()
                    .ToList();

                // Unlike the auxiliary path, the main tool id is handed to the update, so
                // refreshed records are tied to the same main tool as new ones.
                MeasurementToolExtension.UpdateMeasurementTools(dbMeasurementTools, existMeasurementToolViews, measurementToolExtendViews, descriptor.MeasurementToolId);
            }

            var mToolViews = measurementToolViews
                .Except(existMeasurementToolViews)
                .Distinct()
                .ToList();

            var measurementTools = new List<MeasurementTool>();

            foreach (var mToolView in mToolViews)
            {
                var measurementToolExtend = measurementToolExtendViews.FirstOrDefault(item => item.ToolId == mToolView.ToolId);

                // Only the foreign key links the new record to its main tool; the navigation
                // property is left null.
                measurementTools.Add(new MeasurementTool
                {
                    ToolId = mToolView.ToolId,
                    MainMeasurementToolId = descriptor.MeasurementToolId,
                    MainMeasurementTool = null,
                    Manufacturer = mToolView.Manufacturer,
                    ManufacturerPartNumber = mToolView.ManufacturerPartNumber,
                    SerialNumber = mToolView.SerialNumber,
                    EquipmentId = mToolView.EquipmentId,
                    NextServiceDate = mToolView.NextServiceDate,
                    CalibratedBy = mToolView.CalibratedBy,
                    LastServiceDate = mToolView.LastServiceDate,
                    ToolName = mToolView.ToolName,
                    ToolDescription = mToolView.ToolDescription,
                    ToolTypeName = mToolView.ToolTypeName,
                    ServiceOrderItemId = descriptor.ServiceOrderItemId,
                    IsAuxiliary = false,
                    MeasurementToolType = descriptor.MeasurementToolType,
                    CertificateNumber = mToolView.CertificateNumber,
                    AssetTag = mToolView.AssetTag,
                    AssetUser = mToolView.AssetUser,
                    ToolStation = measurementToolExtend?.ToolStation,
                    ToolLocation = measurementToolExtend?.ToolLocation,
                    ToolSite = measurementToolExtend?.ToolSite,
                    ToolRoom = measurementToolExtend?.ToolRoom
                });
            }

            // Saved here, without an event. PreSelectToolsAsync relies on this save when it chains
            // extra primary or secondary tools.
            _uow.MeasurementToolRepository.AddRange(measurementTools);
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Refreshes auxiliary records that already exist for the descriptor's tools on its order
        /// item, using data mapped from the descriptor. It never adds records. It saves even when
        /// nothing matched.
        /// </summary>
        public async Task UpdateAuxiliaryMeasurementToolsAsync(ReferenceStandardDescriptorBase descriptor)
        {
            // Without tool ids there is nothing to match, so the method returns without saving.
            if (descriptor.EmptyToolIds())
            {
                return;
            }

            // The descriptor maps to a single view, so at most the records sharing that view's
            // ToolId receive new data.
            var mToolViews = new List<MeasurementToolView> { _mapper.Map<MeasurementToolView>(descriptor) };
            var measurementToolByTools = new MeasurementToolByToolsSpecification(descriptor.ToolIds);
            var orderItemMeasurementTool = new OrderItemMeasurementToolSpecification(descriptor.ServiceOrderItemId);
            var auxiliaryMeasurementTool = new AuxiliaryMeasurementToolSpecification();

            var dbMeasurementTools = await _uow.MeasurementToolRepository.GetMeasurementToolsAsync(measurementToolByTools
                .And(orderItemMeasurementTool)
                .And(auxiliaryMeasurementTool));

            // Extend views supply station, location, room and site for the update, as in the
            // upsert methods.
            var existMToolExtends = await _uow.MeasurementToolRepository.GetMeasurementToolExtendViewsByToolAsync(descriptor.ToolIds);

            var existMToolIds = dbMeasurementTools.Select(item => item.ToolId).Distinct().ToArray();
            // If the mapped view's ToolId is not among the fetched records' ToolIds, this list is
            // empty. The update call then has no view to apply.
            var existMToolViews = mToolViews.Where(item => existMToolIds.Contains(item.ToolId)).Distinct().ToList();
            MeasurementToolExtension.UpdateMeasurementTools(dbMeasurementTools, existMToolViews, existMToolExtends, null);

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Same as UpdateAuxiliaryMeasurementToolsAsync, but it targets non-auxiliary records for
        /// the descriptor's tools on the order item.
        /// </summary>
        public async Task UpdateNotAuxiliaryMeasurementToolsAsync(ReferenceStandardDescriptorBase descriptor)
        {
            if (descriptor.EmptyToolIds())
            {
                return;
            }

            var mToolViews = new List<MeasurementToolView> { _mapper.Map<MeasurementToolView>(descriptor) };
            var measurementToolByTools = new MeasurementToolByToolsSpecification(descriptor.ToolIds);
            var orderItemMeasurementTool = new OrderItemMeasurementToolSpecification(descriptor.ServiceOrderItemId);
            var notAuxiliaryMeasurementTool = new NotAuxiliaryMeasurementToolSpecification();

            var dbMeasurementTools = await _uow.MeasurementToolRepository.GetMeasurementToolsAsync(measurementToolByTools
                .And(orderItemMeasurementTool)
                .And(notAuxiliaryMeasurementTool));

            var existMToolExtends = await _uow.MeasurementToolRepository.GetMeasurementToolExtendViewsByToolAsync(descriptor.ToolIds);
            // The mapped descriptor view is kept only when its ToolId matches one of the fetched
            // non-auxiliary records.
            var existToolIds = dbMeasurementTools.Select(item => item.ToolId).Distinct().ToArray();
            var existMToolViews = mToolViews.Where(item => existToolIds.Contains(item.ToolId)).Distinct().ToList();
            MeasurementToolExtension.UpdateMeasurementTools(dbMeasurementTools, existMToolViews, existMToolExtends, null);

            await _uow.CompleteAsync();
        }

        #endregion Measurement Tool

        /// <summary>
        /// Preselects tools for a batch from the current employee's tool selection rules. Each
        /// measurement set's points are grouped by tool type and parameter. Each group gets a
        /// primary and a secondary main tool plus chained additional tools, and the session's
        /// auxiliary tools are then attached. The result is the ids of points that received a
        /// primary tool, and a ToolsPreSelectedEvent is published when any primary tool was chosen.
        /// </summary>
        public async Task<int[]> PreSelectToolsAsync(int measurementBatchId, string session)
        {
            var employeeId = _measurementContext.Employee.Id;
            var clientLocalTime = _measurementContext.ClientLocalTime;
            // The rule filter uses the batch's vendor company. The auxiliary rule lookup further
            // down uses the same company, not the context company.
            var companyId = await _uow.MeasurementBatchRepository.GetVendorCompanyIdAsync(measurementBatchId);
            var preselectToolViews = await _uow.MeasurementRepository.GetPreselectToolViewsByBatchAsync(measurementBatchId);

            // With no preselect views the method returns an empty array without saving or
            // publishing.
            if (preselectToolViews.Empty())
            {
                return Array.Empty<int>();
            }

            var measurementViews = await _uow.MeasurementPointRepository.GetMeasurementParameterViewsByBatchAsync(measurementBatchId);
            // The distinct parameter ids and tool type ids across the whole batch narrow the
            // employee's rules before the loop.
            var parameterIds = measurementViews.Select(item => (int?)item.ParameterId).Distinct().ToArray();
            var toolTypeIds = measurementViews.Select(item => (int?)item.ToolTypeId).Distinct().ToArray();

            var employeeToolSelectionViews = await _uow.EmployeeToolSelectionRepository.GetEmployeeToolSelectionViewsAsync(new EmployeeToolSelectionViewFilter
            {
                EmployeeId = employeeId,
                ParameterIds = parameterIds,
                ToolTypeIds = toolTypeIds,
                CompanyId = companyId,
                ClientLocalTime = _measurementContext.ClientLocalTime
            });

            var toolIdsForPrimaryList = new List<int>();
            var toolIdsForSecondaryList = new List<int>();
            // Pairs of point id and chosen main tool id. They are recorded only for primary
            // assignments and become both the return value and the event payload.
            var toolPreselectedPointIds = new List<ValueTuple<int, int?>>();

            foreach (var preselectToolView in preselectToolViews)
            {
                // Views where tool selection is not available are skipped, so their points get no
                // primary or secondary tool here.
                if (preselectToolView.ToolSelectionNotAvailable())
                {
                    continue;
                }

                // The batch's points are narrowed to this view's measurement set and grouped by
                // tool type and parameter. Each group is handled as one unit for tool choice.
                var measurementsSelectedGroup = measurementViews
                    .Where(item => item.MeasurementSetId == preselectToolView.MeasurementSetId)
                    .GroupBy(item => new { item.ToolTypeId, item.ParameterId });

                foreach (var measurementsGrouped in measurementsSelectedGroup)
                {
                    // Rules for the group's parameter take precedence, and tool type rules are
                    // used only when none exist. Example: for a group with tool type 3 and
                    // parameter 9, any rule for parameter 9 is used; otherwise the rules for tool
                    // type 3 are used.
                    var applicableToolSelectionViews = employeeToolSelectionViews.Where(item => item.ParameterId == measurementsGrouped.Key.ParameterId).ToList();

                    if (applicableToolSelectionViews.Empty())
                    {
                        applicableToolSelectionViews = employeeToolSelectionViews.Where(item => item.ToolTypeId == measurementsGrouped.Key.ToolTypeId).ToList();
                    }

                    var measurementPoints = measurementsGrouped.Select(item => item.MeasurementPoint).ToList();
                    var primaryToolSelectionViews = new List<EmployeeToolSelectionView>();

                    if (preselectToolView.IsPrimaryToolEnabled)
                    {
                        primaryToolSelectionViews = applicableToolSelectionViews.Where(item => item.IsPrimary).ToList();

                        // The candidate rules are narrowed using the asset, service order, session
                        // and client local time. One or more tool ids come back, and the first is
                        // the main one.
                        var toolIdsForPrimary = EmployeeToolSelectionUtil.GetAppropriateToolIds(primaryToolSelectionViews,
                            preselectToolView.AssetId, preselectToolView.ServiceOrderId, session, clientLocalTime);

                        if (!toolIdsForPrimary.IsAny())
                        {
                            // Fallback when no primary rule yields a tool: the tool repository is
                            // asked for one tool for the group's tool type and employee. If none
                            // is found the list stays empty and no primary is set.
                            var id = await _uow.ToolRepository.GetSpecificationToolIdSingleOrDefaultAsync(measurementsGrouped.Key.ToolTypeId, employeeId);
                            toolIdsForPrimary = id.HasValue ? new List<int> { id.Value } : new List<int>();
                        }

                        if (toolIdsForPrimary.IsAny())
                        {
                            // Point ids are captured before the tool ids are changed. They are
                            // paired with the new tool below.
                            var measurementPointIds = MeasurementPointExtension.SelectMeasurementPointIds(measurementPoints);
                            // The first id becomes the primary main record. This upsert saves
                            // immediately, so measurementTool.Id is available to the next steps.
                            var measurementTool = await UpsertMeasurementToolAsync(toolIdsForPrimary.FirstOrDefault(), MeasurementToolType.Primary, preselectToolView.ServiceOrderItemId);
                            // The primary slot of each point in the group is set to the new
                            // record. These point changes are saved by the CompleteAsync after the
                            // loop.
                            MeasurementExtension.UpdateMeasurementToolId(measurementPoints, true, measurementTool.Id);

                            // The check counts the primary rule views, while the additional tools
                            // are the returned ids after the first. Example: ids [4, 8, 9] make 4
                            // the main tool and chain 8 and 9 to it.
                            if (primaryToolSelectionViews.Count > 1)
                            {
                                await UpsertAdditionalMeasurementToolsAsync(new UpsertAdditionalMeasurementToolsDescriptor
                                {
                                    ToolIds = toolIdsForPrimary.Skip(1).ToArray(),
                                    MeasurementToolId = measurementTool.Id,
                                    MeasurementToolType = MeasurementToolType.Primary,
                                    ServiceOrderItemId = preselectToolView.ServiceOrderItemId
                                });
                            }

                            toolIdsForPrimaryList.AddRange(toolIdsForPrimary);
                            // Only primary assignments add point pairs. Secondary choices change
                            // points but are not reported in the result.
                            toolPreselectedPointIds.AddRange(measurementPointIds.Select(measurementPointId => (measurementPointId, (int?)measurementTool.Id)));
                        }
                    }

                    if (preselectToolView.IsSecondaryToolEnabled)
                    {
                        // Secondary candidates are the applicable rules that are not flagged
                        // primary.
                        var secondaryToolSelectionViews = applicableToolSelectionViews
                            .Except(primaryToolSelectionViews)
                            .Where(item => !item.IsPrimary).ToList();
                        var toolIdForSecondary = EmployeeToolSelectionUtil.GetAppropriateToolIds(secondaryToolSelectionViews, preselectToolView.AssetId, preselectToolView.ServiceOrderId, session, clientLocalTime);

                        if (toolIdForSecondary.IsAny())
                        {
                            // Secondary tools go into each point's additional tool slot, which is
                            // why false is passed to UpdateMeasurementToolId.
                            var measurementTool = await UpsertMeasurementToolAsync(toolIdForSecondary.FirstOrDefault(), MeasurementToolType.Secondary, preselectToolView.ServiceOrderItemId);
                            MeasurementExtension.UpdateMeasurementToolId(measurementPoints, false, measurementTool.Id);

                            if (secondaryToolSelectionViews.Count > 1)
                            {
                                await UpsertAdditionalMeasurementToolsAsync(new UpsertAdditionalMeasurementToolsDescriptor
                                {
                                    ToolIds = toolIdForSecondary.Skip(1).ToArray(),
                                    MeasurementToolId = measurementTool.Id,
                                    MeasurementToolType = MeasurementToolType.Secondary,
                                    ServiceOrderItemId = preselectToolView.ServiceOrderItemId
                                });
                            }

                            toolIdsForSecondaryList.AddRange(toolIdForSecondary);
                        }
                    }
                }
            }

            // Saves the point slot changes only when some primary or secondary tool was assigned
            // in the loop.
            if (toolIdsForPrimaryList.Any() || toolIdsForSecondaryList.Any())
            {
                await _uow.CompleteAsync();
            }

            // Auxiliary tools come from the employee's auxiliary rules for the batch's vendor
            // company. They are attached only to the first preselect view's order item and
            // filtered by that view's service order.
            var auxiliaryToolViews = await _uow.EmployeeToolSelectionRepository.GetAuxiliaryToolSelectionViewsAsync(employeeId, companyId);
            // The early return above guarantees the list has an element at this point.
            var measurementToolPreselectionView = preselectToolViews.FirstOrDefault();
            var serviceOrderId = measurementToolPreselectionView.ServiceOrderId;
            var serviceOrderItemId = measurementToolPreselectionView.ServiceOrderItemId;
            var toolIdsForAuxiliary = EmployeeToolSelectionUtil.GetAppropriateAuxiliaryToolIds(auxiliaryToolViews, serviceOrderId, session, clientLocalTime);

            // UpsertAuxiliaryMeasurementToolsAsync saves and publishes its own event before the
            // final save below.
            if (toolIdsForAuxiliary != null && toolIdsForAuxiliary.Any())
            {
                var descriptor = new UpsertAuxiliaryMeasurementToolsDescriptor
                {
                    ServiceOrderItemId = serviceOrderItemId,
                    ToolIds = toolIdsForAuxiliary
                };

                await UpsertAuxiliaryMeasurementToolsAsync(descriptor);
            }

            // This final save always runs, whether or not any tool was chosen.
            await _uow.CompleteAsync();

            if (toolIdsForPrimaryList.IsAny())
            {
                // The event carries the first primary tool id, the first view's order item and the
                // distinct point and tool pairs. The returned ids come from the pairs without
                // removing duplicates.
                await _mediator.Publish(new ToolsPreSelectedEvent(toolIdsForPrimaryList.FirstOrDefault(), serviceOrderItemId, toolPreselectedPointIds.Distinct().ToList()));
            }

            return toolPreselectedPointIds.Select(item => item.Item1).ToArray();
        }

        /// <summary>
        /// Delegates to the repository for the tool type ids of the item's auxiliary tools.
        /// </summary>
        public async Task<int[]> GetAuxiliaryMeasurementToolTypeIdsByItemAsync(int serviceOrderItemId)
        {
            return await _uow.MeasurementToolRepository.GetAuxiliaryMeasurementToolTypeIdsByItemAsync(serviceOrderItemId);
        }

        /// <summary>
        /// Removes the item's unassigned measurement tools together with every tool chained to them
        /// as an additional tool. If none are unassigned, it returns without saving.
        /// </summary>
        public async Task RemoveUnassignedMeasurementToolsByItemAsync(int serviceOrderItemId)
        {
            var unassignedMeasurementToolIds = await _uow.MeasurementToolRepository.GetUnassignedMeasurementToolIdsByItemAsync(serviceOrderItemId);

            if (unassignedMeasurementToolIds.Empty())
            {
                return;
            }

            var measurementToolByMeasurementTools = new MeasurementToolByMeasurementToolsSpecification(unassignedMeasurementToolIds.ToArray());
            var measurementToolByMainMeasurementTools = new MeasurementToolByMainMeasurementToolsSpecification(unassignedMeasurementToolIds.ToArray());

            // The two specifications are joined with Or. The query matches the unassigned tools
            // themselves and any record whose main tool is one of them.
            var measurementTools = await _uow.MeasurementToolRepository.
                GetMeasurementToolsAsync(measurementToolByMeasurementTools.Or(measurementToolByMainMeasurementTools));

            _uow.MeasurementToolRepository.RemoveRange(measurementTools);
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Applies the chosen measurement tool, as primary or secondary tool, to the point and to
        /// the points its selection scope widens it to, and saves once at the end. The result
        /// lists those points.
        /// </summary>
        public async Task<UpdateMeasurementToolResultView> UpdateMeasurementsToolAsync(UpdateMeasurementsToolDescriptor descriptor)
        {
            // Starts from the single chosen point. The selection scope below may widen it to other
            // points.
            var measurementPoints = await _uow.MeasurementPointRepository.GetMeasurementPointsAsync(new[] { descriptor.MeasurementPointId });

            // The scope extension receives repository methods as delegates, so it can load points
            // by set, by batch, by order item or order, or related points still lacking a tool. A
            // null ToolTypeId is passed as 0.
            measurementPoints = await measurementPoints.SelectMeasurementsBySelectionScopeAsync(new MeasurementPointsBySelectionScopeModel<MeasurementPoint>
            {
                ToolSelectionScope = descriptor.ToolSelectionScope,
                IsPrimaryTool = descriptor.IsPrimaryTool,
                MeasurementPointId = descriptor.MeasurementPointId,
                MeasurementSetId = descriptor.MeasurementSetId,
                MeasurementBatchId = descriptor.MeasurementBatchId,
                MeasurementOrderItemId = descriptor.MeasurementOrderItemId,
                MeasurementOrderId = descriptor.MeasurementOrderId,
                ToolTypeId = descriptor.ToolTypeId.GetValueOrDefault(),
                EmployeeId = _measurementContext.Employee.Id,
                GetMeasurementPointsBySetAsync = _uow.MeasurementPointRepository.GetMeasurementPointsBySetAsync,
                GetMeasurementPointsByBatchAsync = _uow.MeasurementPointRepository.GetMeasurementPointsByBatchAsync,
                GetRelatedMeasurementPointsWithoutMeasurementToolAsync = _uow.MeasurementPointRepository.GetRelatedMeasurementPointsWithoutMeasurementToolAsync,
                GetRelatedMeasurementPointsWithoutMeasurementAdditionalToolAsync = _uow.MeasurementPointRepository.GetRelatedMeasurementPointsWithoutMeasurementAdditionalToolAsync,
                GetEmptyMeasurementPointsByOrderItemAsync = _uow.MeasurementPointRepository.GetEmptyMeasurementPointsByOrderItemAsync,
                GetEmptyMeasurementPointsByOrderAsync = _uow.MeasurementPointRepository.GetEmptyMeasurementPointsByOrderAsync
            });

            // A primary choice sets each point's main tool slot; otherwise the additional tool
            // slot is set.
            measurementPoints.UpdateMeasurementToolId(descriptor.IsPrimaryTool, descriptor.NewMeasurementToolId);

            // The point changes are saved before the range availability query for the new tool.
            await _uow.CompleteAsync();

            var rangesAvailableViews = await _uow.MeasurementToolRepository.GetMeasurementToolRangesAvailableViewsAsync(new[] { descriptor.NewMeasurementToolId });

            // The constructor gets the primary flag and its negation. The nominal or expected
            // value flag is true when every affected point has a nominal or an expected value, and
            // also when the list is empty.
            return new UpdateMeasurementToolResultView(descriptor.IsPrimaryTool, !descriptor.IsPrimaryTool)
            {
                MeasurementPointIds = measurementPoints.Select(item => item.Id).ToList(),
                IsToolRangesAvailable = rangesAvailableViews.Any(item => item.IsToolRangesAvailable),
                AllMeasurementPointsHasNominalOrExpectedValue = measurementPoints.All(item => item.Nominal.HasValue || item.ExpectedValue.HasValue)
            };
        }

        /// <summary>
        /// Finds a tool from a serial number, asset tag or equipment id for an order item's client
        /// and vendor pair. The search runs in order: vendor tools, then vendor assets, then client
        /// assets, and a hit at the last step marks the tool as not the vendor's. Each value is
        /// sent both raw and, after the Trim strategy, wrapped in double quotes.
        /// </summary>
        public async Task<MeasurementToolSearchModel> GetMeasurementToolSearchModelAsync(MeasurementToolSearchDescriptor descriptor)
        {
            var isVendorAsset = true;
            var clientVendorView = await _uow.ClientVendorRepository.GetClientVendorCompanyViewByOrderItemAsync(descriptor.ServiceOrderItemId);

            var trimmedSerialNumber = $"\"{descriptor.SerialNumber.ApplyStrategy(PrepStrategy.Trim)}\"";
            var trimmedAssetTag = $"\"{descriptor.AssetTag.ApplyStrategy(PrepStrategy.Trim)}\"";
            var trimmedEquipmentId = $"\"{descriptor.EquipmentId.ApplyStrategy(PrepStrategy.Trim)}\"";

            var assetIds = await _uow.ToolRepository.GetAssetIdsAsync(clientVendorView.VendorCompanyId, descriptor.SerialNumber,
                trimmedSerialNumber, descriptor.AssetTag, trimmedAssetTag, descriptor.EquipmentId, trimmedEquipmentId);

            if (assetIds.Empty())
            {
                assetIds = await _uow.AssetRepository.SearchAssetIdsAsync(clientVendorView.VendorCompanyId, descriptor.SerialNumber,
                    trimmedSerialNumber, descriptor.AssetTag, trimmedAssetTag, descriptor.EquipmentId, trimmedEquipmentId);
            }

            if (assetIds.Empty())
            {
                assetIds = await _uow.AssetRepository.SearchAssetIdsAsync(clientVendorView.ClientCompanyId, descriptor.SerialNumber,
                    trimmedSerialNumber, descriptor.AssetTag, trimmedAssetTag, descriptor.EquipmentId, trimmedEquipmentId);
                isVendorAsset = false;
            }

            // A BusinessException is thrown when all three searches find no asset.
            if (assetIds == null || !assetIds.Any())
            {
                throw new BusinessException(Message.Common_SearchClientAssets_NoAssetsFound);
            }

            // Only the first matching asset is used, and the tool must be of the requested tool
            // type. If that asset has no such tool, a BusinessException is thrown.
            var toolId = await _uow.ToolRepository.GetToolIdAsync(assetIds.First(), descriptor.ToolTypeId);

            if (!toolId.HasValue)
            {
                throw new BusinessException(Message.Tools_NotFound);
            }

            var measurementToolView = await _uow.ToolRepository.GetMeasurementToolViewAsync(toolId.Value, clientVendorView.VendorCompanyId, clientVendorView.ClientCompanyId);
            var measurementToolSearchModel = _mapper.Map<MeasurementToolSearchModel>(measurementToolView);
            // The mapped model may be null. The null-conditional calls then leave the method
            // returning null.
            measurementToolSearchModel?.UpdateToolId(isVendorAsset);

            // When several assets matched, the model for the first asset is still built but
            // returned through CreateInvalid with the multiple assets message.
            return assetIds.Count > 1 ? measurementToolSearchModel?.CreateInvalid(Message.Common_MultipleAssetsFound) : measurementToolSearchModel;
        }

        public async Task<MeasurementToolView> GetMeasurementToolViewAsync(int measurementToolId)
        {
            return await _uow.MeasurementToolRepository.GetMeasurementToolViewAsync(measurementToolId);
        }

        /// <summary>
        /// Applies edits to an existing measurement tool. Manually entered fields are copied onto
        /// the stored record and saved, and a MeasurementToolUpdatedEvent is then published. For
        /// primary or secondary tools the affected point ids are gathered, their tool range rows of
        /// that type are removed when manual fields changed, and a point level event follows.
        /// Auxiliary tools get only the first event.
        /// </summary>
        public async Task UpdateMeasurementToolAsync(MeasurementToolUpdateDescriptor descriptor)
        {
            if (descriptor.ContainsManuallyEnteredToolFields())
            {
                var measurementTool = await _uow.MeasurementToolRepository.FindAsync(descriptor.MeasurementToolId);
                // If the record is missing, the method stops before publishing any event.
                if (measurementTool == null)
                {
                    return;
                }

                // AutoMapper copies the descriptor onto the tracked entity in place, and the save
                // below persists it.
                _mapper.Map(descriptor, measurementTool);
                await _uow.CompleteAsync();
            }

            await _mediator.Publish(new MeasurementToolUpdatedEvent(descriptor));

            if (descriptor.MeasurementToolType == MeasurementToolType.Primary || descriptor.MeasurementToolType == MeasurementToolType.Secondary)
            {
                int[] measurementPointIds;

                if (descriptor.MeasurementToolType == MeasurementToolType.Primary)
                {
                    // A primary tool is found through the points' main tool slot, a secondary one
                    // through their additional tool slot.
                    measurementPointIds = await _uow.MeasurementPointRepository.GetMeasurementPointIdsByMeasurementToolIdAsync(descriptor.MeasurementToolId);
                }
                else
                {
                    measurementPointIds = await _uow.MeasurementPointRepository.GetMeasurementPointIdsByMeasurementAdditionalToolIdAsync(descriptor.MeasurementToolId);
                }

                if (descriptor.ContainsManuallyEnteredToolFields())
                {
                    // Tool range rows are removed only when manually entered fields were applied,
                    // and only rows of the tool's own type on the affected points.
                    var measurementPointToolRangesToRemove = await _uow.MeasurementPointToolRangeRepository.GetByMeasurementPointIdsAsync(measurementPointIds, descriptor.MeasurementToolType);

                    _uow.MeasurementPointToolRangeRepository.RemoveRange(measurementPointToolRangesToRemove);
                }

                await _mediator.Publish(new MeasurementPointMeasurementToolUpdatedEvent(descriptor.MeasurementToolType, measurementPointIds));
            }
        }

        /// <summary>
        /// Returns reference standard views for the order item, scoped to the current employee.
        /// </summary>
        public async Task<List<ReferenceStandardView>> GetReferenceStandardViewsByOrderItemAsync(int serviceOrderItemId)
        {
            var employeeId = _measurementContext.Employee.Id;
            var referenceStandardViews = await _uow.MeasurementToolRepository.GetReferenceStandardViewsByOrderItemAsync(serviceOrderItemId, employeeId);

            return referenceStandardViews;
        }

        /// <summary>
        /// Deletes every tool selection rule of the employee. If none exist, it returns without
        /// saving.
        /// </summary>
        public async Task ResetAutomaticToolSelectionRulesAsync(int employeeId)
        {
            var employeeToolSelections = await _uow.EmployeeToolSelectionRepository.GetEmployeeToolSelectionsByEmployeeAsync(employeeId);

            if (!employeeToolSelections.Any())
            {
                return;
            }

            _uow.EmployeeToolSelectionRepository.RemoveRange(employeeToolSelections);

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Deletes the employee's selection rules for one tool only. If none exist, it returns
        /// without saving.
        /// </summary>
        public async Task ResetAutomaticToolSelectionRuleAsync(int employeeId, int toolId)
        {
            var employeeToolSelections = await _uow.EmployeeToolSelectionRepository.GetEmployeeToolSelectionsByToolAsync(employeeId, toolId);

            if (employeeToolSelections.Empty())
            {
                return;
            }

            _uow.EmployeeToolSelectionRepository.RemoveRange(employeeToolSelections);

            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Preselects tools for a batch from asset tool preferences instead of employee rules. For
        /// each measurement set and tool type and parameter group, the group's expected value and
        /// the preferences for its parameter are handed to ApplyToolAsync. The primary slot is
        /// filled only if some point lacks a primary tool, and the secondary slot only if some
        /// point lacks an additional tool. Auxiliary preferences then go to the first view's order
        /// item. It returns the ids of points with a primary tool recorded.
        /// </summary>
        public async Task<int[]> PreSelectToolsByPreferencesAsync(int measurementBatchId)
        {
            var preselectToolViews = await _uow.MeasurementRepository.GetPreselectToolViewsByBatchAsync(measurementBatchId);

            if (preselectToolViews.Empty())
            {
                return Array.Empty<int>();
            }

            var assetToolPreferenceView = await _uow.ToolPreferenceRepository.GetAssetToolPreferenceViewAsync(measurementBatchId);

            // Without an asset tool preference view there is nothing to choose from, so the method
            // returns an empty array without saving.
            if (assetToolPreferenceView == null)
            {
                return Array.Empty<int>();
            }

            // The filter limits tools to non-locked ones and carries the company's site
            // restriction flag, the company and employee ids and the client local time. The last
            // two arguments are passed as null.
            var assetToolPreferenceFilter = AssetToolPreferenceFilter.Create(Sydabex.Core.Lib.Enums.ToolFilter.NonLocked,
                assetToolPreferenceView, _measurementContext.Company.LimitToolBySite, _measurementContext.Company.Id,
                _measurementContext.Employee.Id, _measurementContext.ClientLocalTime, null, null);

            var toolPreferenceSelectionViews = await _uow.ToolPreferenceRepository.GetToolPreferenceSelectionViewsAsync(assetToolPreferenceFilter);

            int? mainToolId = null;
            var applyPrimaryTool = false;
            var toolPreselectedPointIds = new List<ValueTuple<int, int?>>();

            // The batch's points are loaded once and then narrowed per measurement set inside the
            // loop.
            var mTestPointsByBatch = await _uow.MeasurementPointRepository.GetMeasurementToolPreselectionViewsAsync(measurementBatchId);

            foreach (var preselectToolView in preselectToolViews)
            {
                if (preselectToolView.ToolSelectionNotAvailable())
                {
                    continue;
                }

                var measurementsSelectedGroup = mTestPointsByBatch
                    .Where(item => item.MeasurementSetId == preselectToolView.MeasurementSetId)
                    .GroupBy(item => new { item.ToolTypeId, item.ParameterId });

                foreach (var measurementsGrouped in measurementsSelectedGroup)
                {
                    // The first point of the group gives the expected value that all points in the
                    // group use for tool choice.
                    var measurementToolPreselectionView = measurementsGrouped.First();

                    // The result depends on the nominal value, the expected value and the
                    // UseExpectedValue flag of that first point.
                    var expectedValue = MeasurementMath.GetExpectedValue(measurementToolPreselectionView.Nominal,
                        measurementToolPreselectionView.ExpectedValue, measurementToolPreselectionView.UseExpectedValue);

                    var applicableToolSelectionViews = toolPreferenceSelectionViews.FilterByParameterId(measurementsGrouped.Key.ParameterId);
                    var measurementPoints = measurementsGrouped.Select(item => item.MeasurementPoint).ToList();

                    if (preselectToolView.IsPrimaryToolEnabled)
                    {
                        if (measurementPoints.Any(item => !item.MeasurementToolId.HasValue))
                        {
                            var applicableToolPreferenceSelectionViews = applicableToolSelectionViews.GetForPrimary();

                            // ApplyToolAsync receives UpsertMeasurementToolAsync as the delegate
                            // that creates or reuses the tool record. The first item of its result
                            // is the chosen tool id, and the second is the measurement tool id
                            // paired with the points.
                            var applyPrimaryToolResult = await measurementPoints.ApplyToolAsync(true, MeasurementToolType.Primary,
                                preselectToolView.ServiceOrderItemId, applicableToolPreferenceSelectionViews, expectedValue, UpsertMeasurementToolAsync);

                            // Each group overwrites mainToolId, so the event uses the value left
                            // by the last group that ran this primary step.
                            mainToolId = applyPrimaryToolResult.Item1;

                            if (mainToolId.HasValue)
                            {
                                var measurementPointIds = MeasurementPointExtension.SelectMeasurementPointIds(measurementPoints);
                                toolPreselectedPointIds.AddRange(measurementPointIds.Select(measurementPointId => (measurementPointId, applyPrimaryToolResult.Item2)));
                            }
                        }
                        else
                        {
                            // When every point already has a primary tool, the existing pairs are
                            // reported unchanged and no tool is applied.
                            toolPreselectedPointIds.AddRange(measurementPoints.Select(item => (item.Id, item.MeasurementToolId)));
                        }
                    }

                    if (preselectToolView.IsSecondaryToolEnabled)
                    {
                        if (measurementPoints.Any(item => !item.MeasurementAdditionalToolId.HasValue))
                        {
                            var applicableToolPreferenceSelectionViews = applicableToolSelectionViews.GetForSecondary();

                            // The same extension as above, called statically. It fills the
                            // additional tool slot with secondary preferences, and its result is
                            // not used.
                            await MeasurementExtension.ApplyToolAsync(measurementPoints, false,
                                MeasurementToolType.Secondary, preselectToolView.ServiceOrderItemId, applicableToolPreferenceSelectionViews,
                                expectedValue, UpsertMeasurementToolAsync);
                        }

                        // Set only in the secondary branch and overwritten per group. It ends up
                        // reflecting the last group processed with secondary tools enabled.
                        applyPrimaryTool = measurementPoints.Any(item => item.MeasurementToolId.HasValue);
                    }
                }
            }

            // Saves point changes when a primary pair was recorded or the last secondary group
            // left a point with a primary tool.
            if (toolPreselectedPointIds.Any() || applyPrimaryTool)
            {
                await _uow.CompleteAsync();
            }

            // The early return above guarantees a first view. Its order item receives the
            // auxiliary tools and is named in the event.
            var firstPreselectToolView = preselectToolViews.FirstOrDefault();
            var serviceOrderItemId = firstPreselectToolView.ServiceOrderItemId;
            var auxiliaryToolPreferenceSelectionViews = toolPreferenceSelectionViews.GetForAuxiliary();

            if (auxiliaryToolPreferenceSelectionViews.Any())
            {
                // Each auxiliary preference contributes its tool id. The auxiliary upsert then
                // saves and publishes its own event before the extra save that follows.
                var toolIdsForAuxiliary = auxiliaryToolPreferenceSelectionViews.Select(item => item.ToolId).ToArray();

                var descriptor = new UpsertAuxiliaryMeasurementToolsDescriptor
                {
                    ServiceOrderItemId = serviceOrderItemId,
                    ToolIds = toolIdsForAuxiliary
                };

                await UpsertAuxiliaryMeasurementToolsAsync(descriptor);
                await _uow.CompleteAsync();
            }

            if (mainToolId.HasValue)
            {
                // No event is published when the last primary step yielded no tool id, even if
                // pairs were recorded.
                await _mediator.Publish(new ToolsPreSelectedEvent(mainToolId.Value, serviceOrderItemId, toolPreselectedPointIds.Distinct().ToList()));
            }

            return toolPreselectedPointIds.Select(item => item.Item1).ToArray();
        }

        /// <summary>
        /// Builds tool range choices for the given points and tool role. If no tool is Applicable,
        /// it returns a plain list of range selectors. When the mode is Applicable, it groups range
        /// combinations per point around the point's expected value after unit conversion. If no
        /// tool is linked, the result is empty.
        /// </summary>
        public async Task<ToolRangeSelectionView> GetToolRangeSelectorViewsAsync(int[] measurementPointIds, MeasurementToolType measurementToolType)
        {
            var toolRangeSelectionView = new ToolRangeSelectionView();

            // Reads the tool id and application mode linked to each point, through the primary or
            // the secondary slot.
            var toolMeasurementAdditionalToolApplicationView = measurementToolType == MeasurementToolType.Primary
                         ? await _uow.MeasurementToolRepository.GetPrimaryMeasurementToolToolIdsAsync(measurementPointIds)
                        : await _uow.MeasurementToolRepository.GetSecondaryMeasurementToolToolIdsAsync(measurementPointIds);

            if (!toolMeasurementAdditionalToolApplicationView.IsAny())
            {
                return toolRangeSelectionView;
            }

            // When no linked tool is in Applicable mode, every linked tool id is used for the
            // plain range selector list.
            if (toolMeasurementAdditionalToolApplicationView.All(item => item.ToolApplicationMode != ToolApplicationMode.Applicable))
            {
                var toolIds = toolMeasurementAdditionalToolApplicationView.Where(item => item.ToolId.HasValue).Select(item => item.ToolId.Value).ToList();

                toolRangeSelectionView.ToolRangeSelectorViews = measurementToolType == MeasurementToolType.Primary
                    ? await _uow.ToolRangeRepository.GetPrimaryToolRangeSelectorViewsAsync(measurementPointIds, toolIds)
                    : await _uow.ToolRangeRepository.GetSecondaryToolRangeSelectorViewsAsync(measurementPointIds, toolIds);
            }
            else
            {
                // The mode is taken from the first linked view with UseRangeMode set. Only
                // Applicable leads to per point combinations.
                var useRangeMode = toolMeasurementAdditionalToolApplicationView.FirstOrDefault(item => item.UseRangeMode).ToolApplicationMode;

                if (useRangeMode == ToolApplicationMode.Applicable)
                {
                    // Only tools in Applicable mode contribute ranges to the combinations.
                    var toolIds = toolMeasurementAdditionalToolApplicationView
                        .Where(item => item.ToolApplicationMode == ToolApplicationMode.Applicable && item.ToolId.HasValue)
                        .Select(item => item.ToolId.Value).ToList();

                    var unitOfMeasureConversionViews = await _uow.ParameterRepository.GetUnitOfMeasureConversionViewsAsync();

                    var toolRanges = await _uow.ToolRangeRepository.GetToolRangeApplicableSelectorViewsAsync(measurementPointIds, toolIds);

                    var measurementToolApplicationModeViews =
                        await _uow.MeasurementPointRepository.GetExpectedValueViewsAsync(measurementPointIds);

                    toolRangeSelectionView.ToolApplicationMode = ToolApplicationMode.Applicable;

                    foreach (var measurementToolApplicationModeView in measurementToolApplicationModeViews)
                    {
                        // Each point needs a conversion entry for its own parameter. The range
                        // list is limited to that conversion group and ordered by title.
                        var unitOfMeasureConversionView = unitOfMeasureConversionViews.First(item => item.ParameterId == measurementToolApplicationModeView.ParameterId);
                        var expectedValue = MeasurementMath.GetExpectedValue(measurementToolApplicationModeView.Nominal,
                            measurementToolApplicationModeView.ExpectedValue, measurementToolApplicationModeView.UseExpectedValue);

                        var tr = toolRanges
                            .Where(item => item.MeasurementPointId == measurementToolApplicationModeView.MeasurementPointId)
                            .Where(item => item.ConversionGroup == unitOfMeasureConversionView.ConversionGroup)
                            .OrderBy(item => item.RangeTitle)
                            .ToList();

                        // If the point's parameter has a base parameter with a conversion entry,
                        // the expected value is converted from the parameter's conversion to the
                        // base one before ranges are compared with it.
                        if (unitOfMeasureConversionView.BaseParameterId.HasValue)
                        {
                            var unitOfMeasureConversionViewForExpectedValue = unitOfMeasureConversionViews
                                .FirstOrDefault(item => item.ParameterId == unitOfMeasureConversionView.BaseParameterId.Value);

                            if (unitOfMeasureConversionViewForExpectedValue != null)
                            {
                                expectedValue = UnitOfMeasureUtil.Convert(expectedValue, unitOfMeasureConversionView, unitOfMeasureConversionViewForExpectedValue);
                            }
                        }

                        foreach (var toolRange in tr)
                        {
                            // The variable is reused for each range's own parameter. Its min and
                            // max are converted to that parameter's base conversion, when one
                            // exists, so they are compared in the same terms as the expected
                            // value.
                            unitOfMeasureConversionView = unitOfMeasureConversionViews.FirstOrDefault(item => item.ParameterId == toolRange.ParameterId);

                            if (unitOfMeasureConversionView != null)
                            {
                                var toolRangeUnitOfMeasureConversionView = unitOfMeasureConversionViews
                                    .FirstOrDefault(item => item.ParameterId == unitOfMeasureConversionView.BaseParameterId);

                                if (toolRangeUnitOfMeasureConversionView != null)
                                {
                                    toolRange.RangeMin = UnitOfMeasureUtil.Convert(toolRange.RangeMin, unitOfMeasureConversionView, toolRangeUnitOfMeasureConversionView);
                                    toolRange.RangeMax = UnitOfMeasureUtil.Convert(toolRange.RangeMax, unitOfMeasureConversionView, toolRangeUnitOfMeasureConversionView);
                                }
                            }
                        }

                        // Each combination returned for the expected value becomes one group tied
                        // to this point. A point with no ranges may add no groups.
                        toolRangeSelectionView.ToolRangeSelectorGroupViews.AddRange(tr.GetCombinations(expectedValue, 10, 20).Select(combinations => new ToolRangeSelectorGroupView
                        {
                            MeasurementPointId = measurementToolApplicationModeView.MeasurementPointId,
                            ToolRangeSelectorViews = combinations
                        }));
                    }
                }
                else
                {
                    // For any other mode all linked tool ids go to the plain selector list, as in
                    // the non-Applicable branch above.
                    var toolIds = toolMeasurementAdditionalToolApplicationView
                        .Where(item => item.ToolId.HasValue)
                        .Select(item => item.ToolId.Value).ToList();

                    toolRangeSelectionView.ToolRangeSelectorViews = measurementToolType == MeasurementToolType.Primary
                        ? await _uow.ToolRangeRepository.GetPrimaryToolRangeSelectorViewsAsync(measurementPointIds, toolIds)
                        : await _uow.ToolRangeRepository.GetSecondaryToolRangeSelectorViewsAsync(measurementPointIds, toolIds);
                }
            }

            return toolRangeSelectionView;
        }

        /// <summary>
        /// Deletes a measurement tool in the given role, and repoints the points that used it, when
        /// it is a main tool. The first of its additional tools becomes the new main tool, the
        /// other additional tools are relinked to it, and the points move to it or to no tool at
        /// all. Their tool range rows of that role are removed before everything is saved once.
        /// </summary>
        public async Task DeleteAsync(int measurementToolId, MeasurementToolType measurementToolType)
        {
            List<MeasurementPoint> measurementPoints;

            if (measurementToolType == MeasurementToolType.Primary)
            {
                measurementPoints = await _uow.MeasurementPointRepository.GetMeasurementPointsAsync(new MeasurementPointsByPrimaryMeasurementToolSpecification(measurementToolId));
            }
            else
            {
                measurementPoints = await _uow.MeasurementPointRepository.GetMeasurementPointsAsync(new MeasurementPointsBySecondaryMeasurementToolSpecification(measurementToolId));
            }

            var measurementToolSpecification = new MeasurementToolSpecification(measurementToolId);
            var measurementToolByMainMeasurementTool = new MeasurementToolByMainMeasurementToolSpecification(measurementToolId);
            // The Or fetch returns the tool itself plus every record chained to it, so the main
            // record and its additional tools come from one query.
            var measurementTools = await _uow.MeasurementToolRepository.GetMeasurementToolsAsync(measurementToolSpecification.Or(measurementToolByMainMeasurementTool));
            // The main record is the one without a main link. If none is found, the requested
            // record is itself an additional tool.
            var measurementTool = measurementTools.FirstOrDefault(item => !item.MainMeasurementToolId.HasValue);

            if (measurementTool != null)
            {
                var measurementAuxiliaryTools = measurementTools.Where(item => item.MainMeasurementToolId == measurementToolId).ToList();
                int? mainMeasurementId = null;

                if (measurementAuxiliaryTools.IsAny())
                {
                    MeasurementTool firstMeasurementAuxiliaryTool;

                    // Example: main tool 10 with additional tools 11, 12 and 13. Tool 11 loses its
                    // link and becomes main, 12 and 13 are relinked to 11, and the points move
                    // from 10 to 11. With only tool 11, it simply becomes main.
                    if (measurementAuxiliaryTools.Count == 1)
                    {
                        firstMeasurementAuxiliaryTool = measurementAuxiliaryTools.FirstOrDefault();

                        if (firstMeasurementAuxiliaryTool != null)
                        {
                            firstMeasurementAuxiliaryTool.ClearMainMeasurementTool();
                        }
                    }
                    else
                    {
                        firstMeasurementAuxiliaryTool = measurementAuxiliaryTools.FirstOrDefault();
                        firstMeasurementAuxiliaryTool?.ClearMainMeasurementTool();

                        foreach (var measurementAuxiliaryTool in measurementAuxiliaryTools.Skip(1))
                        {
                            measurementAuxiliaryTool.MainMeasurementTool = null;
                            measurementAuxiliaryTool.MainMeasurementToolId = firstMeasurementAuxiliaryTool?.Id;
                        }
                    }

                    // Stays null when the main tool had no additional tools, which leaves the
                    // affected points' slot empty.
                    mainMeasurementId = firstMeasurementAuxiliaryTool?.Id;
                }

                foreach (var measurementPoint in measurementPoints)
                {
                    // Only the slot matching the deleted tool's role is changed on each point.
                    measurementPoint.UpdateMeasurementToolId(measurementToolType == MeasurementToolType.Primary, mainMeasurementId);
                }

                var measurementPointIds = measurementPoints.Select(item => item.Id).ToArray();
                // The removed range rows belong to the affected points and to the deleted tool's
                // role only.
                var measurementPointToolRangesToRemove = await _uow.MeasurementPointToolRangeRepository.GetByMeasurementPointIdsAsync(measurementPointIds, measurementToolType);

                _uow.MeasurementPointToolRangeRepository.RemoveRange(measurementPointToolRangesToRemove);
            }
            else
            {
                // An additional tool is removed on its own. Points and range rows are not touched
                // in this case.
                measurementTool = measurementTools.FirstOrDefault();
            }

            _uow.MeasurementToolRepository.Remove(measurementTool);

            await _uow.CompleteAsync();
        }

        #region Private Methods

        /// <summary>
        /// Returns views for the tool and for every tool chained to it as an additional tool.
        /// </summary>
        public Task<List<MeasurementToolView>> GetMeasurementToolViewsAsync(int measurementToolId)
        {
            var measurementToolIds = new[] { measurementToolId };
            var measurementToolSpecification = new MeasurementToolByMeasurementToolsSpecification(measurementToolIds);
            var measurementToolByMainMeasurementTool = new MeasurementToolByMainMeasurementToolsSpecification(measurementToolIds);

            return _uow.MeasurementToolRepository
                .GetMeasurementToolViewsAsync(measurementToolSpecification.Or(measurementToolByMainMeasurementTool));
        }

        /// <summary>
        /// Returns views of every auxiliary tool on the order item.
        /// </summary>
        public Task<List<MeasurementToolView>> GetAuxiliaryMeasurementToolViewsAsync(int serviceOrderItemId)
        {
            var orderItemMeasurementToolSpecification = new OrderItemMeasurementToolSpecification(serviceOrderItemId);
            var auxiliaryMeasurementToolSpecification = new AuxiliaryMeasurementToolSpecification();

            return _uow.MeasurementToolRepository.GetMeasurementToolViewsAsync(orderItemMeasurementToolSpecification
                .And(auxiliaryMeasurementToolSpecification));
        }

        /// <summary>
        /// Builds the search filter from the descriptor and the current company, and queries asset
        /// tool views with it.
        /// </summary>
        public async Task<List<MeasurementToolView>> GetMeasurementToolViewsAsync(MeasurementToolViewsSearchDescriptor descriptor)
        {
            var filter = descriptor.ToFilter(_measurementContext.Company.Id);
            var measurementToolViews = await _uow.ToolRepository.GetMeasurementToolViewsAsync(filter);
            return measurementToolViews;
        }

        #endregion Private Methods
    }
}
