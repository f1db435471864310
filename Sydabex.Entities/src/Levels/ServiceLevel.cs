/*
 * Describes one service level inside a service group, with name, code and document fields, a
 * system mode and an optional standard. It owns tasks, general and client-specific parameter
 * values, report preferences and agreement items.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using System.Collections.Generic;

namespace Sydabex.Entities.Levels
{
    public class ServiceLevel : BaseEntity
    {
        public bool ChecklistPassFail { get; set; }

        public string Name { get; set; }

        public string Annotation { get; set; }

        public string Description { get; set; }

        public string DocumentNumber { get; set; }

        public string DocumentSection { get; set; }

        public string ServiceLevelCode { get; set; }

        public ServiceSystemMode SystemMode { get; set; }

        public bool IsDeleted { get; set; }

        public int ServiceGroupId { get; set; }

        /// <summary>
        /// Nullable, so a level may have no Standard, while ServiceGroupId is required.
        /// </summary>
        public int? StandardId { get; set; }

        public virtual Standards.Standard Standard { get; set; }

        public virtual ServiceGroup ServiceGroup { get; set; }

        public virtual ICollection<ReportPreference> ReportPreferences { get; set; }

        public virtual ICollection<ServiceTask> ServiceTasks { get; set; }

        public virtual ICollection<ServiceLevelParameter> ServiceLevelParamerers { get; set; }

        /// <summary>
        /// Client-specific values sit beside the general ServiceLevelParameter values, in a
        /// separate collection.
        /// </summary>
        public virtual ICollection<ClientServiceLevelParameter> ClientServiceLevelParameters { get; set; }

        public virtual ICollection<Price.ServiceAgreementItem> ServiceAgreementItems { get; set; }
    }
}
