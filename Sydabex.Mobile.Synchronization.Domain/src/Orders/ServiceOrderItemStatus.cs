using System;
using System.Collections.Generic;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Entity;using MsServiceLevel = Sydabex.Mobile.Synchronization.Domain.Models.Levels.ServiceLevel;
using MsServiceGroup = Sydabex.Mobile.Synchronization.Domain.Models.Levels.ServiceGroup;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Orders
{
    /// <summary>
    /// Class ServiceOrderItemStatus
    /// </summary>
    public class ServiceOrderItemStatus : BaseEntity
    {
        /// <summary>
        /// Gets or sets the company identifier.
        /// </summary>
        /// <value>The company identifier.</value>
        public int CompanyId { get; set; }

        /// <summary>
        /// Gets or sets the status type.
        /// </summary>
        /// <value>The status type.</value>
        public WorkStatus StatusType { get; set; }

        /// <summary>
        /// Gets or sets the status title.
        /// </summary>
        /// <value>The status title.</value>
        public string StatusTitle { get; set; }

        /// <summary>
        /// Gets or sets whether the user must enter his/her password
        /// when changing an item status
        /// </summary>
        public bool IsReenterPassword { get; set; }

        /// <summary>
        /// Gets or sets whether the user must provide an explanation when
        /// changing an item status
        /// </summary>
        public bool IsProvideExplanation { get; set; }

        /// <summary>
        /// Gets or sets the service group identifier.
        /// </summary>
        /// <value>The service group identifier.</value>
        public int? ServiceGroupId { get; set; }

        /// <summary>
        /// Gets or sets the service level identifier.
        /// </summary>
        /// <value>The service level identifier.</value>
        public int? ServiceLevelId { get; set; }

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
        /// Gets or sets the service level.
        /// </summary>
        /// <value>The service level.</value>
        public virtual MsServiceLevel ServiceLevel { get; set; }

        /// <summary>
        /// Gets or sets the service group.
        /// </summary>
        /// <value>The service group.</value>
        public virtual MsServiceGroup ServiceGroup { get; set; }

        /// <summary>
        /// Gets or sets the current statuses.
        /// </summary>
        /// <value>The current statuses.</value>
        public virtual ICollection<CurrentNextServiceOrderItemStatus> CurrentStatuses { get; set; }

        /// <summary>
        /// Gets or sets the next after current statuses.
        /// </summary>
        /// <value>The next after current statuses.</value>
        public virtual ICollection<CurrentNextServiceOrderItemStatus> NextAfterCurrentStatuses { get; set; }

        /// <summary>
        /// Gets or sets the prior statuses.
        /// </summary>
        /// <value>The prior statuses.</value>
        public virtual ICollection<PriorNextServiceOrderItemStatus> PriorStatuses { get; set; }

        /// <summary>
        /// Gets or sets the next after prior statuses.
        /// </summary>
        /// <value>The next after prior statuses.</value>
        public virtual ICollection<PriorNextServiceOrderItemStatus> NextAfterPriorStatuses { get; set; }

        /// <summary>
        /// Gets or sets the services order items status attributes.
        /// </summary>
        /// <value>The services order items status attributes.</value>
        public virtual ICollection<ServiceOrderItemStatusAttribute> ServiceOrderItemStatusAttributes { get; set; }

        /// <summary>
        /// Gets or sets the services order items status employees.
        /// </summary>
        /// <value>The services order items status employees.</value>
        public virtual ICollection<ServiceOrderItemStatusEmployee> ServiceOrderItemStatusEmployees { get; set; }
    }
}
