/*
 * Groups a template item's charges and parts; both lists are null until assigned.
 */
using Sydabex.Data.Views.ServiceGroups;
using System.Collections.Generic;

namespace Sydabex.Data.Views.ServiceOrderTemplate
{
    public class ServiceOrderItemTemplateView
    {
        public List<ServiceOrderChargeView> ServiceGroupCharges { get; set; }
        public List<ServicePartView> ServiceGroupParts { get; set; }
    }
}
