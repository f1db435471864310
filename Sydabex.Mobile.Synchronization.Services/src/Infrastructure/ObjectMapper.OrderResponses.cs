/*
 * Registers AutoMapper maps between sixteen order-related sync response types and their domain
 * models, so one configuration can translate service orders with their items, tasks, parts,
 * fields, prices, contracts, statuses and workflows in both directions. Each pair is declared once
 * from response to domain with cfg.CreateMap and then passed through the same chain of
 * AutomapperExtension helpers. That chain ends on the domain-to-response side of the pair. Only
 * the service contract pair adds member-level exclusions, and they sit on that domain-to-response
 * side. The statements share nothing except cfg.
 */
using AutoMapper;
using Sydabex.Core.Extensions;
using Sydabex.Core.Infrastructure.Mapper;
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;
using Sydabex.Sync.Models.Responses.Clients;
using Sydabex.Sync.Models.Responses.Companies;
using Sydabex.Sync.Models.Responses.Orders;

namespace Sydabex.Mobile.Synchronization.Services.Infrastructure
{
    public sealed partial class ObjectMapper : ISydabexMapper
    {
        /// <summary>
        /// Takes the profile expression being assembled and only adds maps to it, so it has to run
        /// while the configuration is still being built, before any mapping is performed; it
        /// returns nothing and keeps no state.
        /// </summary>
        private static void OrderResponses(IProfileExpression cfg)
        {
            // Read the nesting from the inside out. CreateMap builds the response-to-domain map,
            // and IgnoreBaseEntityMembers and IgnoreAllVirtual are applied to it. Bidirectional
            // then receives that map together with cfg and returns an expression typed for the
            // domain-to-response side, and the outer IgnoreAllVirtual is applied to that side.
            // Because IgnoreAllVirtual is called once for each side, removing either call affects
            // only that one direction.
            AutomapperExtension.IgnoreAllVirtual<ServiceOrderAssignment, ServiceOrderAssignmentResponse>(AutomapperExtension.Bidirectional<ServiceOrderAssignmentResponse, ServiceOrderAssignment>(AutomapperExtension.IgnoreAllVirtual<ServiceOrderAssignmentResponse, ServiceOrderAssignment>(AutomapperExtension.IgnoreBaseEntityMembers<ServiceOrderAssignmentResponse, ServiceOrderAssignment>(cfg.CreateMap<ServiceOrderAssignmentResponse, ServiceOrderAssignment>())), cfg));

            // Same chain as the other pairs, but after Bidirectional the domain-to-response map
            // also gets TemporaryIgnored for ServiceTaxation and FlatTaxRate and Ignore for
            // IsTaxExempt, before the final IgnoreAllVirtual. The third generic argument of each
            // helper is the selected member's type (ServiceTaxationType, decimal?, bool), and it
            // has to agree with the lambda or the call will not compile. The response-to-domain
            // map built first carries none of these three exclusions.
            AutomapperExtension.IgnoreAllVirtual<ServiceContract, ServiceContractResponse>(AutomapperExtension.Ignore<ServiceContract, ServiceContractResponse, bool>(AutomapperExtension.TemporaryIgnored<ServiceContract, ServiceContractResponse, decimal?>(AutomapperExtension.TemporaryIgnored<ServiceContract, ServiceContractResponse, ServiceTaxationType>(AutomapperExtension.Bidirectional<ServiceContractResponse, ServiceContract>(AutomapperExtension.IgnoreAllVirtual<ServiceContractResponse, ServiceContract>(AutomapperExtension.IgnoreBaseEntityMembers<ServiceContractResponse, ServiceContract>(cfg.CreateMap<ServiceContractResponse, ServiceContract>())), cfg), item => item.ServiceTaxation), item => item.FlatTaxRate), item => item.IsTaxExempt));

            // Apart from the contract pair, the statements differ only in their type arguments, so
            // a change to the shared chain has to be repeated in each of them to keep all pairs
            // configured alike.
            AutomapperExtension.IgnoreAllVirtual<ServiceOrder, ServiceOrderResponse>(AutomapperExtension.Bidirectional<ServiceOrderResponse, ServiceOrder>(AutomapperExtension.IgnoreAllVirtual<ServiceOrderResponse, ServiceOrder>(AutomapperExtension.IgnoreBaseEntityMembers<ServiceOrderResponse, ServiceOrder>(cfg.CreateMap<ServiceOrderResponse, ServiceOrder>())), cfg));

            AutomapperExtension.IgnoreAllVirtual<ServiceOrderItem, ServiceOrderItemResponse>(AutomapperExtension.Bidirectional<ServiceOrderItemResponse, ServiceOrderItem>(AutomapperExtension.IgnoreAllVirtual<ServiceOrderItemResponse, ServiceOrderItem>(AutomapperExtension.IgnoreBaseEntityMembers<ServiceOrderItemResponse, ServiceOrderItem>(cfg.CreateMap<ServiceOrderItemResponse, ServiceOrderItem>())), cfg));

            AutomapperExtension.IgnoreAllVirtual<ServiceOrderTask, ServiceOrderTaskResponse>(AutomapperExtension.Bidirectional<ServiceOrderTaskResponse, ServiceOrderTask>(AutomapperExtension.IgnoreAllVirtual<ServiceOrderTaskResponse, ServiceOrderTask>(AutomapperExtension.IgnoreBaseEntityMembers<ServiceOrderTaskResponse, ServiceOrderTask>(cfg.CreateMap<ServiceOrderTaskResponse, ServiceOrderTask>())), cfg));

            AutomapperExtension.IgnoreAllVirtual<ServiceOrderItemTask, ServiceOrderItemTaskResponse>(AutomapperExtension.Bidirectional<ServiceOrderItemTaskResponse, ServiceOrderItemTask>(AutomapperExtension.IgnoreAllVirtual<ServiceOrderItemTaskResponse, ServiceOrderItemTask>(AutomapperExtension.IgnoreBaseEntityMembers<ServiceOrderItemTaskResponse, ServiceOrderItemTask>(cfg.CreateMap<ServiceOrderItemTaskResponse, ServiceOrderItemTask>())), cfg));

            // To add a pair, repeat the generic arguments in the order shown: response type first
            // for CreateMap, IgnoreBaseEntityMembers, the inner IgnoreAllVirtual and
            // Bidirectional, then domain type first for the outer IgnoreAllVirtual. Swapping them
            // fails to compile, because the explicit type arguments must match the expression each
            // helper receives.
            AutomapperExtension.IgnoreAllVirtual<ServiceOrderItemPart, ServiceOrderItemPartResponse>(AutomapperExtension.Bidirectional<ServiceOrderItemPartResponse, ServiceOrderItemPart>(AutomapperExtension.IgnoreAllVirtual<ServiceOrderItemPartResponse, ServiceOrderItemPart>(AutomapperExtension.IgnoreBaseEntityMembers<ServiceOrderItemPartResponse, ServiceOrderItemPart>(cfg.CreateMap<ServiceOrderItemPartResponse, ServiceOrderItemPart>())), cfg));

            AutomapperExtension.IgnoreAllVirtual<ServiceChargePrice, ServiceChargePriceResponse>(AutomapperExtension.Bidirectional<ServiceChargePriceResponse, ServiceChargePrice>(AutomapperExtension.IgnoreAllVirtual<ServiceChargePriceResponse, ServiceChargePrice>(AutomapperExtension.IgnoreBaseEntityMembers<ServiceChargePriceResponse, ServiceChargePrice>(cfg.CreateMap<ServiceChargePriceResponse, ServiceChargePrice>())), cfg));

            AutomapperExtension.IgnoreAllVirtual<ServiceOrderItemField, ServiceOrderItemFieldResponse>(AutomapperExtension.Bidirectional<ServiceOrderItemFieldResponse, ServiceOrderItemField>(AutomapperExtension.IgnoreAllVirtual<ServiceOrderItemFieldResponse, ServiceOrderItemField>(AutomapperExtension.IgnoreBaseEntityMembers<ServiceOrderItemFieldResponse, ServiceOrderItemField>(cfg.CreateMap<ServiceOrderItemFieldResponse, ServiceOrderItemField>())), cfg));

            // Status history, status, status attribute and status employee are registered as four
            // independent pairs rather than through one another, each with its own call to
            // CreateMap.
            AutomapperExtension.IgnoreAllVirtual<ServiceOrderItemStatusHistory, ServiceOrderItemStatusHistoryResponse>(AutomapperExtension.Bidirectional<ServiceOrderItemStatusHistoryResponse, ServiceOrderItemStatusHistory>(AutomapperExtension.IgnoreAllVirtual<ServiceOrderItemStatusHistoryResponse, ServiceOrderItemStatusHistory>(AutomapperExtension.IgnoreBaseEntityMembers<ServiceOrderItemStatusHistoryResponse, ServiceOrderItemStatusHistory>(cfg.CreateMap<ServiceOrderItemStatusHistoryResponse, ServiceOrderItemStatusHistory>())), cfg));

            AutomapperExtension.IgnoreAllVirtual<ServiceOrderItemStatus, ServiceOrderItemStatusResponse>(AutomapperExtension.Bidirectional<ServiceOrderItemStatusResponse, ServiceOrderItemStatus>(AutomapperExtension.IgnoreAllVirtual<ServiceOrderItemStatusResponse, ServiceOrderItemStatus>(AutomapperExtension.IgnoreBaseEntityMembers<ServiceOrderItemStatusResponse, ServiceOrderItemStatus>(cfg.CreateMap<ServiceOrderItemStatusResponse, ServiceOrderItemStatus>())), cfg));

            AutomapperExtension.IgnoreAllVirtual<ServiceOrderItemStatusAttribute, ServiceOrderItemStatusAttributeResponse>(AutomapperExtension.Bidirectional<ServiceOrderItemStatusAttributeResponse, ServiceOrderItemStatusAttribute>(AutomapperExtension.IgnoreAllVirtual<ServiceOrderItemStatusAttributeResponse, ServiceOrderItemStatusAttribute>(AutomapperExtension.IgnoreBaseEntityMembers<ServiceOrderItemStatusAttributeResponse, ServiceOrderItemStatusAttribute>(cfg.CreateMap<ServiceOrderItemStatusAttributeResponse, ServiceOrderItemStatusAttribute>())), cfg));

            // PriorNextServiceOrderItemStatus and CurrentNextServiceOrderItemStatus below each get
            // their own pair, even though their chains are identical in shape.
            AutomapperExtension.IgnoreAllVirtual<PriorNextServiceOrderItemStatus, PriorNextServiceOrderItemStatusResponse>(AutomapperExtension.Bidirectional<PriorNextServiceOrderItemStatusResponse, PriorNextServiceOrderItemStatus>(AutomapperExtension.IgnoreAllVirtual<PriorNextServiceOrderItemStatusResponse, PriorNextServiceOrderItemStatus>(AutomapperExtension.IgnoreBaseEntityMembers<PriorNextServiceOrderItemStatusResponse, PriorNextServiceOrderItemStatus>(cfg.CreateMap<PriorNextServiceOrderItemStatusResponse, PriorNextServiceOrderItemStatus>())), cfg));

            AutomapperExtension.IgnoreAllVirtual<CurrentNextServiceOrderItemStatus, CurrentNextServiceOrderItemStatusResponse>(AutomapperExtension.Bidirectional<CurrentNextServiceOrderItemStatusResponse, CurrentNextServiceOrderItemStatus>(AutomapperExtension.IgnoreAllVirtual<CurrentNextServiceOrderItemStatusResponse, CurrentNextServiceOrderItemStatus>(AutomapperExtension.IgnoreBaseEntityMembers<CurrentNextServiceOrderItemStatusResponse, CurrentNextServiceOrderItemStatus>(cfg.CreateMap<CurrentNextServiceOrderItemStatusResponse, CurrentNextServiceOrderItemStatus>())), cfg));

            AutomapperExtension.IgnoreAllVirtual<ServiceOrderItemStatusEmployee, ServiceOrderItemStatusEmployeeResponse>(AutomapperExtension.Bidirectional<ServiceOrderItemStatusEmployeeResponse, ServiceOrderItemStatusEmployee>(AutomapperExtension.IgnoreAllVirtual<ServiceOrderItemStatusEmployeeResponse, ServiceOrderItemStatusEmployee>(AutomapperExtension.IgnoreBaseEntityMembers<ServiceOrderItemStatusEmployeeResponse, ServiceOrderItemStatusEmployee>(cfg.CreateMap<ServiceOrderItemStatusEmployeeResponse, ServiceOrderItemStatusEmployee>())), cfg));

            // Workflow pair, built with the same chain as the rest; this is the last map the
            // method adds to cfg.
            AutomapperExtension.IgnoreAllVirtual<ServiceOrderWorkflow, ServiceOrderWorkflowResponse>(AutomapperExtension.Bidirectional<ServiceOrderWorkflowResponse, ServiceOrderWorkflow>(AutomapperExtension.IgnoreAllVirtual<ServiceOrderWorkflowResponse, ServiceOrderWorkflow>(AutomapperExtension.IgnoreBaseEntityMembers<ServiceOrderWorkflowResponse, ServiceOrderWorkflow>(cfg.CreateMap<ServiceOrderWorkflowResponse, ServiceOrderWorkflow>())), cfg));
        }
    }
}
