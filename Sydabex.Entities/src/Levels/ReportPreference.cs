/*
 * Ties a report definition to a service level and/or a client. All three keys are nullable, so any
 * of the links may be absent in a row.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Levels
{
    public class ReportPreference : BaseEntity
    {
        public int? ServiceLevelId { get; set; }

        public int? ReportDefinitionId { get; set; }

        public int? ClientId { get; set; }

        public virtual ServiceLevel ServiceLevel { get; set; }

        public virtual ReportDefinition ReportDefinition { get; set; }

        public virtual Companies.ClientVendor Client { get; set; }
    }
}
