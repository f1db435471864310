using System;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using MsAsset = Sydabex.Mobile.Synchronization.Domain.Models.Assets.Asset;
using MsClientCompany = Sydabex.Mobile.Synchronization.Domain.Models.Companies.ClientVendor;
using MsClientSite = Sydabex.Mobile.Synchronization.Domain.Models.Companies.ClientVendorSite;
using MsCurrentNextServiceOrderItemStatus = Sydabex.Mobile.Synchronization.Domain.Models.Orders.CurrentNextServiceOrderItemStatus;
using MsServiceGroup = Sydabex.Mobile.Synchronization.Domain.Models.Levels.ServiceGroup;
using MsServiceLevel = Sydabex.Mobile.Synchronization.Domain.Models.Levels.ServiceLevel;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Orders
{
    /// <summary>
    /// Class ServiceOrderItemStatusAttribute
    /// </summary>
    public class ServiceOrderItemStatusAttribute : BaseEntity
    {
        /// <summary>
        /// Gets or sets the service order item status identifier.
        /// </summary>
        /// <value>The service order item status identifier.</value>
        public int ServiceOrderItemStatusId { get; set; }

        /// <summary>
        /// Gets or sets the name of the attribute.
        /// </summary>
        /// <value>The name of the attribute.</value>
        public string AttributeName { get; set; }

        /// <summary>
        /// Gets or sets the attribute source.
        /// </summary>
        /// <value>The attribute source.</value>
        public ServiceOrderItemStatusAttributeSource AttributeSource { get; set; }

        /// <summary>
        /// Gets or sets the value of the attribute.
        /// </summary>
        /// <value>The value of the attribute.</value>
        public string AttributeValue { get; set; }

        /// <summary>
        /// Gets or sets the compare rule.
        /// </summary>
        /// <value>The compare rule.</value>
        public CompareRule CompareRule { get; set; }

        /// <summary>
        /// Gets or sets the updated on UTC.
        /// </summary>
        /// <value>The updated on UTC.</value>
        public DateTime UpdatedOnUtc { get; set; }

        /// <summary>
        /// Gets or sets the created on UTC.
        /// </summary>
        /// <value>The created on UTC.</value>
        public DateTime CreatedOnUtc { get; set; }

        /// <summary>
        /// Gets or sets the service order item status.
        /// </summary>
        /// <value>The service order item status.</value>
        public virtual ServiceOrderItemStatus ServiceOrderItemStatus { get; set; }
    }
}
