/*
 * Holds an order's header fields: GUID, custom number, client company and site names, and order
 * status.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Data.Views.Orders
{
    public sealed class OrderInfoHeaderView
    {
        public Guid Guid { get; set; }

        public string CustomOrderNumber { get; set; }

        public string ClientCompanyName { get; set; }

        public string ClientSiteName { get; set; }

        public ServiceOrderStatus OrderStatus { get; set; }
    }
}
