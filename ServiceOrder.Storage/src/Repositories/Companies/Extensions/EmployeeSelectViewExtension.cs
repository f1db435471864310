/*
 * Projects employees into EmployeeSelectView inside the IQueryable, so the shaping becomes part of
 * the database query and email and names are pulled from the related Customer.
 */
using System.Linq;
using ServiceOrderCommon.Domain.Models.Companies;
using Sydabex.Core.Shared.Models.Employees;

namespace ServiceOrder.Storage.Repositories.Companies.Extensions
{
    internal static class EmployeeSelectViewExtension
    {
        internal static IQueryable<EmployeeSelectView> SelectEmployeeSelectView(this IQueryable<Employee> query)
        {
            // Position is not read from the employee; every view gets an empty string.
            return query.Select(item => new EmployeeSelectView
            {
                EmployeeId = item.Id,
                Email = item.Customer.Email,
                SubscriptionEmail = item.SubscriptionEmail,
                Alias = item.Alias,
                Position = string.Empty,
                SubscriptionPhone = item.SubscriptionPhone,
                OfficePhone = item.OfficePhone,
                FirstName = item.Customer.FirstName,
                LastName = item.Customer.LastName,
                ImageUrl = item.ImageUrl
            });
        }
    }
}
