/*
 * Narrows a pricing query to entries that are not deleted and whose activation-to-expiration
 * window contains a given day, with the newest activation first.
 */
using System;
using System.Linq;
using ServiceOrderCommon.Domain.Models.Pricing;

namespace ServiceOrder.Storage.Repositories.Pricing.Extensions
{
    internal static class ServicePricingQueryableExtensions
    {

        #region GetActualServicePricing

        /// <summary>
        /// Dates are compared by calendar day only, and both ends are inclusive: an entry that
        /// expires at 09:00 on today still counts. When two entries share an ActivationDate, the
        /// higher Id comes first, so taking the first row gives a stable pick.
        /// </summary>
        internal static IQueryable<ServicePricing> GetActualServicePricing(this IQueryable<ServicePricing> query, DateTime today)
        {

            return query
                // Is Not Deleted
                .Where(item => !item.IsDeleted)
                // Is Date between
                .Where(item => item.ActivationDate.Date <= today.Date)
                .Where(item => item.ExpirationDate.Date >= today.Date)
                // Sort By
                .OrderByDescending(item => item.ActivationDate)
                .ThenByDescending(item => item.Id);
        }

        #endregion

    }
}
