/*
 * Specification matching service orders whose client vendor belongs to the given vendor company,
 * usable as a LINQ filter expression.
 */
using System;
using System.Linq.Expressions;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Storage.Specifications.ServiceOrders;

public class ServiceOrderByVendorComapnySpecification : Specification<ServiceOrder>
{
    private readonly int _vendorCompanyId;

    public ServiceOrderByVendorComapnySpecification(int vendorCompanyId)
    {
        _vendorCompanyId = vendorCompanyId;
    }

    /// <summary>
    /// Expects vendors to be loaded!
    /// </summary>
    public override Expression<Func<ServiceOrder, bool>> ToExpression()
    {
        // When compiled and run in memory, an order with a null ClientVendor makes this throw
        // NullReferenceException.
        return order => order.ClientVendor.VendorCompanyId == _vendorCompanyId;
    }
}
