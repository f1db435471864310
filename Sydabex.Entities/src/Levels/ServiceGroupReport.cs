/*
 * Links a report definition to a service group for a given company. All three keys are required
 * integers, each paired with its navigation property.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Levels
{
    public class ServiceGroupReport : BaseEntity
    {
        public int CompanyId { get; set; }

        public int ServiceGroupId { get; set; }

        public int ReportDefinitionId { get; set; }

        public virtual Companies.Company Company { get; set; }

        public virtual ServiceGroup ServiceGroup { get; set; }

        public virtual ReportDefinition ReportDefinition { get; set; }
    }
}
