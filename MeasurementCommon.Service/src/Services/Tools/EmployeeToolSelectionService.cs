/*
 * Keeps each employee's remembered tool choices per measurement parameter and selection scope. The
 * descriptor-based upsert resolves the parameter and service order item from a primary or
 * secondary selection view, then hands off to the employee upsert. That upsert removes earlier
 * selections in the same scope unless an additional tool is being added. It then finds or creates
 * the row for the new tool, stamps the scope's field and copies the row for each additional tool
 * id. The auxiliary upsert creates missing auxiliary rows and stamps their scope, and removals are
 * saved before new rows are written.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using MeasurementCommon.Domain.Models.Tools;
using MeasurementCommon.Service.Context;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Extensions;
using MeasurementCommon.Service.Services.Tools.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Shared.Extensions;

namespace MeasurementCommon.Service.Services.Tools;

/// <summary>
/// Service responsible to manage employee tool selections
/// </summary>
public sealed class EmployeeToolSelectionService(IMeasurementUnitOfWork uow, IMapper mapper, IMeasurementContext measurementContext) : IEmployeeToolSelectionService
{
    private readonly IMeasurementUnitOfWork _uow = uow;
    private readonly IMapper _mapper = mapper;
    private readonly IMeasurementContext _measurementContext = measurementContext;

    /// <inheritdoc />
    public async Task DeleteEmployeeToolSelectionsAsync(int[] employeeToolSelectionIds)
    {
        var entitiesToDelete = await _uow.EmployeeToolSelectionRepository.GetEntitiesAsync(employeeToolSelectionIds);

        // No matching rows means nothing to remove, and no save is issued.
        if (!entitiesToDelete.Any())
        {
            return;
        }

        _uow.EmployeeToolSelectionRepository.RemoveRange(entitiesToDelete);

        await _uow.CompleteAsync();
    }

    /// <inheritdoc />
    public async Task UpsertEmployeeToolSelectionAsync(UpsertToolSelectionDescriptor descriptor)
    {
        var measurementToolId = descriptor.MeasurementToolId;

        // IsPrimaryTool picks which selection view to read; when the tool has none, the call ends
        // without changes.
        var measurementToolSelection = descriptor.IsPrimaryTool
            ? await _uow.MeasurementToolRepository.GetPrimaryMeasurementToolSelectionViewAsync(measurementToolId)
            : await _uow.MeasurementToolRepository.GetSecondaryMeasurementToolSelectionViewAsync(measurementToolId);

        if (measurementToolSelection == null)
        {
            return;
        }

        var employeeSelectionDescriptor = _mapper.Map<UpsertEmployeeToolSelectionDescriptor>(descriptor);

        // Parameter and service order item come from the view, replacing whatever the mapping put
        // there.
        employeeSelectionDescriptor.ParameterId = measurementToolSelection.ParameterId;
        employeeSelectionDescriptor.ServiceOrderItemId = measurementToolSelection.ServiceOrderItemId;

        // Calls the UpsertEmployeeToolSelectionDescriptor overload, not itself.
        await UpsertEmployeeToolSelectionAsync(employeeSelectionDescriptor);
    }

    /// <inheritdoc />
    public async Task UpsertEmployeeToolSelectionAsync(UpsertEmployeeToolSelectionDescriptor descriptor)
    {
        // Descriptors flagged as not available end the call before any lookup or removal.
        if (descriptor.IsNotAvailableToUpsert)
        {
            return;
        }

        var employeeId = _measurementContext.Employee.Id;

        var isPrimaryTool = descriptor.IsPrimaryTool;
        var parameterId = descriptor.ParameterId;

        #region Removing old related selections

        List<EmployeeToolSelection> employeeToolSelectionsToRemove;

        var newToolId = descriptor.NewToolId!.Value;
        var selectionScope = descriptor.RuleSelectionScope;
        var serviceOrderItemId = descriptor.ServiceOrderItemId;
        // Filled only in the Asset branch and reused when the new row is stamped, so the asset is
        // looked up once.
        int? currentAssetId = null;

        // Each branch removes this employee's earlier selections with the same primary flag and
        // parameter inside the scope, and saves at once. With AdditionalTool set nothing is
        // removed, so the new tool joins the old ones. ModelAndSite has no case here, so its older
        // rows are kept.
        switch (selectionScope)
        {
            case RuleSelectionScope.Asset:
                var assetId = await _uow.AssetRepository.GetAssetIdByServiceOrderItemAsync(serviceOrderItemId);
                currentAssetId = assetId;
                if (!descriptor.AdditionalTool)
                {
                    // When the asset id is null, the lookup uses 0 in its place.
                    employeeToolSelectionsToRemove = await _uow.EmployeeToolSelectionRepository.GetEmployeeToolSelectionByAssetListAsync(
                        currentAssetId ?? 0,
                        isPrimaryTool,
                        employeeId,
                        parameterId);

                    _uow.EmployeeToolSelectionRepository.RemoveRange(employeeToolSelectionsToRemove);
                    await _uow.CompleteAsync();
                }

                break;
            case RuleSelectionScope.Order:
                var serviceOrderId = await _uow.ServiceOrderRepository.GetServiceOrderIdByServiceOrderItemAsync(serviceOrderItemId);
                if (!descriptor.AdditionalTool)
                {
                    employeeToolSelectionsToRemove = await _uow.EmployeeToolSelectionRepository.GetEmployeeToolSelectionByOrderListAsync(
                        serviceOrderId,
                        isPrimaryTool,
                        employeeId,
                        parameterId);
                    _uow.EmployeeToolSelectionRepository.RemoveRange(employeeToolSelectionsToRemove);
                    await _uow.CompleteAsync();
                }

                break;
            case RuleSelectionScope.LoginSession:
                if (!descriptor.AdditionalTool)
                {
                    employeeToolSelectionsToRemove = await _uow.EmployeeToolSelectionRepository.GetEmployeeToolSelectionByLoginSessionListAsync(
                        descriptor.SessionToken,
                        isPrimaryTool,
                        employeeId,
                        parameterId);

                    _uow.EmployeeToolSelectionRepository.RemoveRange(employeeToolSelectionsToRemove);
                    await _uow.CompleteAsync();
                }

                break;
            case RuleSelectionScope.SelectionDate:
                if (!descriptor.AdditionalTool)
                {
                    // Removal for SelectionDate and AllEmployeeOrders is keyed by flag, employee
                    // and parameter only, not by date or order.
                    employeeToolSelectionsToRemove = await _uow.EmployeeToolSelectionRepository.GetEmployeeToolSelectionBySelectionDateListAsync(
                        isPrimaryTool,
                        employeeId,
                        parameterId);

                    _uow.EmployeeToolSelectionRepository.RemoveRange(employeeToolSelectionsToRemove);
                    await _uow.CompleteAsync();
                }

                break;
            case RuleSelectionScope.AllEmployeeOrders:
                if (!descriptor.AdditionalTool)
                {
                    employeeToolSelectionsToRemove = await _uow.EmployeeToolSelectionRepository.GetEmployeeToolSelectionByAllOrdersListAsync(
                        isPrimaryTool,
                        employeeId,
                        parameterId);

                    _uow.EmployeeToolSelectionRepository.RemoveRange(employeeToolSelectionsToRemove);
                    await _uow.CompleteAsync();
                }

                break;
        }

        #endregion Removing old related selections

        #region Updating new related selections

        // Looks up a row by this exact tool, employee, flag and parameter, so an existing one is
        // reused rather than duplicated.
        var employeeToolSelection = await _uow.EmployeeToolSelectionRepository.GetEmployeeToolSelectionAsync(newToolId, employeeId, isPrimaryTool, parameterId);

        if (employeeToolSelection == null)
        {
            employeeToolSelection = EmployeeToolSelection.Create(employeeId, isPrimaryTool);

            // Added before its fields are set; the values are written at the final save.
            _uow.EmployeeToolSelectionRepository.Add(employeeToolSelection);
        }

        employeeToolSelection.ToolId = newToolId;
        employeeToolSelection.ResetSelectionParameters();
        switch (selectionScope)
        {
            case RuleSelectionScope.Asset:
                employeeToolSelection.AssetId = currentAssetId;
                break;
            case RuleSelectionScope.Order:
                // Read again because the id from the earlier switch is scoped to that block.
                var serviceOrderId = await _uow.ServiceOrderRepository.GetServiceOrderIdByServiceOrderItemAsync(serviceOrderItemId);
                employeeToolSelection.ServiceOrderId = serviceOrderId;
                break;
            case RuleSelectionScope.LoginSession:
                employeeToolSelection.SessionToken = descriptor.SessionToken;
                break;
            case RuleSelectionScope.SelectionDate:
                employeeToolSelection.SelectionDate = _measurementContext.ClientLocalTime;
                break;
            // The tools page's default scope: the rule is kept by tool, employee and parameter alone.
            case RuleSelectionScope.ModelAndSite:
            case RuleSelectionScope.AllEmployeeOrders:
                break;
            default:
                // An unknown scope throws here, after any removal above was already saved and
                // before the new row is committed.
                throw new InvalidEnumArgumentException(selectionScope.ToString());
        }

        employeeToolSelection.SelectionScope = selectionScope;
        employeeToolSelection.ToolId = newToolId;
        employeeToolSelection.ParameterId = parameterId;

        // Rows returned for these tool ids under this employee, flag and parameter are removed,
        // then the main selection is copied once per id. For ids 7 and 9, two more rows appear
        // that share its scope, parameter and scope fields.
        if (descriptor.AdditionalToolIds != null)
        {
            var toolSelectionsToRemove = await _uow.EmployeeToolSelectionRepository.GetEmployeeToolSelectionsAsync(
                employeeId,
                isPrimaryTool,
                parameterId,
                descriptor.AdditionalToolIds);

            _uow.EmployeeToolSelectionRepository.RemoveRange(toolSelectionsToRemove);

            foreach (var additionalToolId in descriptor.AdditionalToolIds)
            {
                var toolSelection = employeeToolSelection.CloneProperties<EmployeeToolSelection>(true);
                toolSelection.ToolId = additionalToolId;
                // DataVersion is cleared on each copy so it does not carry the source row's value.
                toolSelection.DataVersion = null;
                _uow.EmployeeToolSelectionRepository.Add(toolSelection);
            }
        }

        // One save writes the main row, the removal of earlier additional rows and their new
        // copies together.
        await _uow.CompleteAsync();

        #endregion Updating new related selections
    }

    /// <inheritdoc />
    public async Task UpsertAuxiliaryToolSelectionsAsync(UpsertAuxiliaryToolSelectionsDescriptor descriptor)
    {
        #region Remove prohibited auxiliaries

        // Scopes for which ShouldNotCreateRuleForAuxiliary holds return before any change.
        if (descriptor.RuleSelectionScope.ShouldNotCreateRuleForAuxiliary())
        {
            return;
        }

        #endregion  Remove prohibited auxiliaries

        var employeeId = _measurementContext.Employee.Id;

        #region Delete old related selections if any exists

        // Only the Order tool scope clears old rows. It removes the selections returned for this
        // employee, the matching primary flag and the item's measurement parameter ids, and saves
        // before new rows are added.
        if (descriptor.ToolSelectionScope == ToolSelectionScope.Order)
        {
            var measurementParameterIds = await _uow.MeasurementPointRepository.GetMeasurementParameterIdsAsync(descriptor.ServiceOrderItemId);

            var oldEmployeeToolSelections = await _uow.EmployeeToolSelectionRepository.GetEmployeeToolSelectionAsync(
                employeeId: employeeId,
                isPrimaryTool: descriptor.MeasurementToolType == MeasurementToolType.Primary,
                parameterIds: measurementParameterIds);

            _uow.EmployeeToolSelectionRepository.RemoveRange(oldEmployeeToolSelections);
            await _uow.CompleteAsync();
        }

        #endregion  Delete old related selections if any exists

        #region Adding new tool selections

        var employeeToolSelections = await _uow.EmployeeToolSelectionRepository.GetAuxiliaryToolSelectionsAsync(descriptor.ToolIds, employeeId);

        // Keeps the tool ids with no existing auxiliary selection: for ToolIds 3, 5 and 8 with a
        // row only for 5, rows are created for 3 and 8.
        var employeeToolSelectionsToCreate = descriptor.ToolIds.Where(item => employeeToolSelections.All(selection => selection.ToolId != item)).ToArray();
        foreach (var employeeToolSelection in employeeToolSelections)
        {
            // Existing rows are reset before the scope loop restamps them.
            employeeToolSelection.ResetSelectionParameters();
        }

        foreach (var toolId in employeeToolSelectionsToCreate)
        {
            var employeeToolSelection = EmployeeToolSelection.CreateAuxiliary(employeeId, toolId);

            _uow.EmployeeToolSelectionRepository.Add(employeeToolSelection);
            // New rows join the loaded list so the loop below stamps old and new alike.
            employeeToolSelections.Add(employeeToolSelection);
        }

        #endregion Adding new tool selections

        #region Updating tool selections

        // The order id is fetched once for all rows, even for scopes that do not use it.
        var serviceOrderId = await _uow.ServiceOrderRepository.GetServiceOrderIdByServiceOrderItemAsync(descriptor.ServiceOrderItemId);
        foreach (var employeeToolSelection in employeeToolSelections)
        {
            switch (descriptor.RuleSelectionScope)
            {
                // None and Asset leave the rows' scope fields as they are; Asset sets no asset id
                // here.
                case RuleSelectionScope.None:
                case RuleSelectionScope.Asset:
                    break;
                case RuleSelectionScope.Order:
                    employeeToolSelection.ServiceOrderId = serviceOrderId;
                    employeeToolSelection.SelectionScope = RuleSelectionScope.Order;
                    break;
                case RuleSelectionScope.LoginSession:
                    employeeToolSelection.SessionToken = descriptor.SessionToken;
                    employeeToolSelection.SelectionScope = RuleSelectionScope.LoginSession;
                    break;
                case RuleSelectionScope.SelectionDate:
                    employeeToolSelection.SelectionDate = _measurementContext.ClientLocalTime;
                    employeeToolSelection.SelectionScope = RuleSelectionScope.SelectionDate;
                    break;
                case RuleSelectionScope.AllEmployeeOrders:
                    employeeToolSelection.SelectionScope = RuleSelectionScope.AllEmployeeOrders;
                    break;
                // The tools page's default scope, kept as the primary tool's selection keeps it.
                case RuleSelectionScope.ModelAndSite:
                    employeeToolSelection.SelectionScope = RuleSelectionScope.ModelAndSite;
                    break;
                default:
                    // Any other scope throws before the final save, so new and restamped rows are
                    // not committed, though order-scope removals above already are.
                    throw new InvalidEnumArgumentException(employeeToolSelection.SelectionScope.ToString());
            }
        }

        await _uow.CompleteAsync();

        #endregion Updating tool selections
    }
}
