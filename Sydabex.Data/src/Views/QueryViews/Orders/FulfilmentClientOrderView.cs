/*
 * Adds the client company and site names to the shared fulfilment order fields inherited from
 * FulfilmentOrderBaseView.
 */
using System.Diagnostics.CodeAnalysis;
using Sydabex.Data.Views.Orders;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.QueryViews.Orders
{
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public sealed class FulfilmentClientOrderView : FulfilmentOrderBaseView, IQueryView
    {
        public string ClientCompanyName { get; set; }

        public string ClientSiteName { get; set; }
    }
}
