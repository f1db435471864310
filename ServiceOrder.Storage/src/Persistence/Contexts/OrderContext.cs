/*
 * Exposes the current employee, company settings and client local time from an injected
 * ISydabexContext through IOrderContext, reading the context again on every property access.
 */
using Sydabex.Core.Interfaces;
using ServiceOrderCommon.Service.Context.Interfaces;
using ServiceOrderCommon.Service.Context.Views;
using System;

namespace ServiceOrder.Storage.Persistence.Contexts
{
    /// <summary>
    /// Adapts the Sydabex request context to the order-facing views, adding no state of its own.
    /// </summary>
    public class OrderContext : IOrderContext
    {
        private readonly ISydabexContext _sydabexContext;

        public OrderContext(ISydabexContext sydabexContext)
        {
            _sydabexContext = sydabexContext;
        }

        /// <summary>
        /// Each read builds a new view from the context's current values, so changes to a returned
        /// view are not kept.
        /// </summary>
        public OrderContextEmployeeView Employee => new OrderContextEmployeeView()
        {
            Id = _sydabexContext.EmployeeId,
            FullName = _sydabexContext.EmployeeFullName,
            AliasFullName = _sydabexContext.EmployeeAliasFullName
        };

        /// <summary>
        /// Copies the company flags at read time, so two reads can differ if the context changes
        /// between them.
        /// </summary>
        public OrderContextCompanyView Company => new OrderContextCompanyView()
        {
            Id = _sydabexContext.CompanyId,
            IncludeSydabexSpecifications = _sydabexContext.IncludeSydabexSpecifications,
            LimitToolBySite = _sydabexContext.LimitToolBySite
        };

        public DateTime ClientLocalTime => _sydabexContext.ClientLocalTime;
    }
}
