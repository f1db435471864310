/*
 * Holds the order-level fields of a report row: vendor company, order number and id, customer
 * code, custom number and optional service date.
 */
using System;

namespace Sydabex.Data.Views.Orders
{
    public sealed class OrderVariableReportView
    {
        public int VendorCompanyId { get; set; }

        public int ServiceOrderNumber { get; set; }

        public int ServiceOrderId { get; set; }

        public string CustomerCode { get; set; }

        public string CustomOrderNumber { get; set; }

        public DateTime? ServiceDate { get; set; }
    }
}
