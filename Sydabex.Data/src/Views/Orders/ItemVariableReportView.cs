/*
 * Flattens one order item row for a report, with order and item numbers, customer and service
 * level codes, asset details, service date and task name.
 */
using System;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Orders
{
    public sealed class ItemVariableReportView : IQueryView
    {
        public int ServiceOrderId { get; set; }

        public int ServiceOrderNumber { get; set; }

        public string CustomOrderNumber { get; set; }

        public int? OrderItemNumber { get; set; }

        public int ServiceOrderItemId { get; set; }

        public int VendorCompanyId { get; set; }

        public int AssetServiceRecordId { get; set; }

        public string CustomerCode { get; set; }

        public string ServiceLevel { get; set; }

        public string ServiceLevelCode { get; set; }

        public string AssetTag { get; set; }

        public string AssetDepartment { get; set; }

        public DateTime? ServiceDate { get; set; }

        public string SerialNumber { get; set; }

        public string AssetUser { get; set; }

        public string AssetPool { get; set; }

        public string TaskName { get; set; }

        /// <summary>
        /// Typed int rather than bool, as are AsLeftExists and AsFoundExists, so readers compare a
        /// number here instead of testing a flag.
        /// </summary>
        public int IsLimited { get; set; }

        public int AsLeftExists { get; set; }

        public int AsFoundExists { get; set; }
    }
}
