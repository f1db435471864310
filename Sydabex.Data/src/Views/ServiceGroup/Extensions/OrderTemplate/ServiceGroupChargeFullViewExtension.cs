/*
 * Extension methods that turn service group charge views into ServiceOrderItemPart records for an
 * order and merge them with parts the order already has. Charges are matched to existing parts by
 * equal Name. A matched charge goes through ApplyChargeCombination with that part, and an
 * unmatched charge becomes a new part. UpsertOrderParts reports both groups in an UpsertResult,
 * while GetNewModifyExistingServiceOrderItemPart returns only the new parts. Example: charges A
 * and B with existing parts [B] give new [A] and modified [B].
 */
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models;
using Sydabex.Entities.Orders;
using System.Collections.Generic;
using System.Linq;

namespace Sydabex.Data.Views.ServiceGroup.Extensions.OrderTemplate
{
    public static class ServiceGroupChargeFullViewExtension
    {
        public static List<ServiceOrderItemPart> ToServiceOrderItemParts(this IEnumerable<Sydabex.Data.Views.ServiceGroupCharge.ServiceGroupChargeFullView> views, int orderId) =>
            views.Select(view => view.ToServiceOrderItemPart(orderId)).ToList();

        public static List<ServiceOrderItemPart> ToServiceOrderItemParts(
            this IEnumerable<Sydabex.Data.Views.ServiceGroupCharge.ServiceGroupChargeFullView> views,
            int orderId,
            int orderItemId) =>
            views.Select(view => view.ToServiceOrderItemPart(orderId, orderItemId)).ToList();

        public static UpsertResult<ServiceOrderItemPart> UpsertOrderParts(
            this IList<Sydabex.Data.Views.ServiceGroupCharge.ServiceGroupChargeFullView> groupCharges,
            ICollection<ServiceOrderItemPart> orderItemParts,
            int orderId)
        {
            // With no charges the result is empty, even if the order has parts.
            if (groupCharges.Empty())
                return UpsertResult<ServiceOrderItemPart>.Empty();

            // With no existing parts, every charge becomes a new part and nothing is modified.
            if (orderItemParts.Empty())
                return UpsertResult<ServiceOrderItemPart>.CreateNew(groupCharges.ToServiceOrderItemParts(orderId));

            var newGroupCharges = new List<ServiceOrderItemPart>();
            var modifiedGroupCharges = new List<ServiceOrderItemPart>();
            foreach (Sydabex.Data.Views.ServiceGroupCharge.ServiceGroupChargeFullView groupCharge in groupCharges)
            {
                // Only the first part with the same Name is used, and several charges with one
                // name all combine with that same part.
                var chargeGroupedWithOrderPart = orderItemParts.FirstOrDefault(item => item.Name == groupCharge.Name);

                if (!(chargeGroupedWithOrderPart is null))
                    modifiedGroupCharges.Add(groupCharge.ApplyChargeCombination(chargeGroupedWithOrderPart));
                else
                    newGroupCharges.Add(groupCharge.ToServiceOrderItemPart(orderId));

            }

            return UpsertResult<ServiceOrderItemPart>.Create(newGroupCharges, modifiedGroupCharges);
        }

        public static IEnumerable<ServiceOrderItemPart> GetNewModifyExistingServiceOrderItemPart(
            this IList<Sydabex.Data.Views.ServiceGroupCharge.ServiceGroupChargeFullView> groupCharges,
            ICollection<ServiceOrderItemPart> orderItemParts,
            int orderId)
        {
            var serviceOrderItemPartNewList = new List<ServiceOrderItemPart>();
            if (groupCharges.Empty())
                return serviceOrderItemPartNewList;

            // When the order has no parts, a fresh list with every charge converted is returned.
            if (orderItemParts.Empty())
                return groupCharges.ToServiceOrderItemParts(orderId);


            foreach (Sydabex.Data.Views.ServiceGroupCharge.ServiceGroupChargeFullView groupCharge in groupCharges)
            {
                var chargeGroupedWithOrderPart = orderItemParts.FirstOrDefault(item => item.Name == groupCharge.Name);
                if (!(chargeGroupedWithOrderPart is null))
                    groupCharge.ApplyChargeCombination(chargeGroupedWithOrderPart);
                else
                    serviceOrderItemPartNewList.Add(groupCharge.ToServiceOrderItemPart(orderId));

            }

            return serviceOrderItemPartNewList;
        }
    }
}
