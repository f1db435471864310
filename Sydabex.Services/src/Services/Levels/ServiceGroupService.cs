/*
 * Answers template and charge questions for a service order by combining order data with
 * specifications. The template checks first load the order's client and vendor companies and sites
 * and its internal flag, build a specification from these and the given group id, and hand it to
 * the group repository. The charge lookup reads the order and resolves its pricing ids through the
 * order unit of work, then queries the group repository with them. Only the category lookup takes
 * the company from ISydabexContext; the other methods take companyId as a parameter.
 */
namespace Sydabex.Services.Services.Levels
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Sydabex.Core.Interfaces;
    using Sydabex.Data.Persistence.Uow;
    using Sydabex.Data.Specifications.ServiceGroups;
    using Sydabex.Data.Specifications.ServiceGroups.Extensions;
    using Sydabex.Data.Views.Levels;
    using Sydabex.Data.Views.ServiceGroupCharge;
    using Sydabex.Data.Views.ServiceGroups;
    using Sydabex.Services.Services.Levels.Interfaces.Interfaces;
    using ServiceOrderCommon.Service.Extensions.ServiceOrders;
    using ServiceOrderCommon.Storage.Persistence.Uow;

    /// <summary>
    /// Service groups (templates) available to an order, and their charges priced for the order.
    /// </summary>
    internal sealed class ServiceGroupService : IServiceGroupService
    {
        private readonly ISydabexContext _sydabexContext;
        private readonly IUnitOfWork _uow;
        private readonly IOrderUnitOfWork _orderUnitOfWork;

        public ServiceGroupService(ISydabexContext sydabexContext, IUnitOfWork uow, IOrderUnitOfWork orderUnitOfWork)
        {
            _sydabexContext = sydabexContext;
            _uow = uow;
            _orderUnitOfWork = orderUnitOfWork;
        }

        public async Task<bool> IsApplyAsServiceTemplateAsync(int? serviceGroupId, int serviceOrderId, int companyId)
        {
            // The client and vendor company and site ids and the internal flag narrow the
            // templates to those this order's parties may use.
            var orderInfo = await _uow.ServiceOrderRepository.GetOrderClientVendorInfoAsync(serviceOrderId, companyId);

            // Accepts service templates only, narrowed by AndServiceTemplateSpecification. The
            // repository answers whether any group matches, not which one.
            var specification = new ServiceGroupIsServiceTemplateSpecification()
                .AndServiceTemplateSpecification(serviceGroupId,
                    orderInfo.ClientCompanyId, orderInfo.VendorCompanyId, companyId,
                    orderInfo.ClientSiteId, orderInfo.VendorSiteId,
                    orderInfo.IsInternal);

            return await _uow.ServiceGroupRepository.ExistsAvailableTemplateAsync(specification);
        }

        /// <summary>
        /// The charges are priced by the client's pricing, else the company's, that is current for
        /// the order at the client's local time.
        /// </summary>
        public async Task<List<ServiceGroupChargeFullView>> GetServiceGroupChargeFullViewAsync(int serviceOrderId, int serviceGroupId, DateTime clientLocalTime, bool forOrder = true)
        {
            var orderView = await _orderUnitOfWork.ServiceOrderRepository.GetServiceOrderStatusViewAsync(serviceOrderId);

            // The pricing filter carries clientLocalTime, so both lookups resolve the pricing that
            // is current at that time.
            var pricingFilter = orderView.ToServicePricingFilter(clientLocalTime);

            // Both ids are resolved and either may be null. Both go to the repository together
            // with forOrder, which applies them to the charges.
            int? clientServicePricingId = await _orderUnitOfWork.ServicePricingRepository.GetClientActualServicePricingIdAsync(pricingFilter);
            int? companyServicePricingId = await _orderUnitOfWork.ServicePricingRepository.GetCompanyActualServicePricingIdAsync(pricingFilter);

            return await _uow.ServiceGroupRepository.GetServiceGroupChargeFullViewAsync(serviceGroupId, clientServicePricingId, companyServicePricingId, forOrder);
        }

        /// <summary>
        /// Null when the group is neither an order nor a service template usable for the order.
        /// </summary>
        public async Task<TemplateAccessibilityView> GetTemplateAccessibilityAsync(int? serviceGroupId, int serviceOrderId, int companyId)
        {
            var orderInfo = await _uow.ServiceOrderRepository.GetOrderClientVendorInfoAsync(serviceOrderId, companyId);

            // Order templates or service templates form the base, which
            // AndOrderTemplateSpecification then narrows with the order's parties. This differs
            // from IsApplyAsServiceTemplateAsync, which starts from service templates alone.
            var specification = new ServiceGroupIsOrderTemplateSpecification()
                .Or(new ServiceGroupIsServiceTemplateSpecification())
                .AndOrderTemplateSpecification(serviceGroupId,
                    orderInfo.ClientCompanyId, orderInfo.VendorCompanyId, companyId,
                    orderInfo.ClientSiteId, orderInfo.VendorSiteId,
                    orderInfo.IsInternal);

            return await _uow.ServiceGroupRepository.GetTemplateAccessibilityAsync(specification);
        }

        public async Task<List<ServiceGroupView>> GetServiceGroupViewsByCategoryAsync(ServiceLevelInformationView serviceLevelInformationView)
        {
            // The category, internal flag and vendor company and site come from the level
            // information view; only the company comes from the current context.
            return await _uow.ServiceGroupRepository.GetServiceGroupViewsByCategoryAsync(
                serviceLevelInformationView.CategoryId,
                _sydabexContext.CompanyId,
                serviceLevelInformationView.Internal,
                serviceLevelInformationView.VendorCompanyId,
                serviceLevelInformationView.VendorSiteId);
        }
    }
}
