/*
 * Builds a multi-line summary of added order items, one line per item. Each line holds the part
 * number, followed by the serial number, tag and equipment id with localized labels, and "---" is
 * passed as the fallback for each value.
 */
using Sydabex.Core.Lib.Extensions;
using ServiceOrderCommon.Resources;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ServiceOrderCommon.Service.Extensions.ServiceOrders
{
    internal static class ServiceOrderItemViewExtension
    {
        public static string ComposeAddedMessageList(this List<ServiceOrderItemAddedView> views)
        {
            // A null or empty list yields an empty string rather than throwing.
            if (views is null || views.Empty())
                return string.Empty;

            var stringList = views.Select(item => $"{item.DisplayPartNumber.Coalesce("---")} " +
                $"({Message.AssetManager_Tool_SN} {item.SerialNumber.Coalesce("---")}, " +
                $"{Message.AssetManager_Tool_Tag} {item.AssetTag.Coalesce("---")}, " +
                $"{Message.CompanyManager_Tool_EquipmentId} {item.EquipmentId.Coalesce("---")})");

            // Lines are joined with Environment.NewLine, with no trailing newline.
            return string.Join(Environment.NewLine, stringList);
        }
    }
}
