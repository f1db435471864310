/*
 * Describes a company's measurement technique: a name, description and document reference, tied to
 * the quantity it measures. MeasuredQuantityId points to a ToolType through MeasuredQuantity, so
 * the measured quantity is a tool type, not a Parameter. The collections hold the uncertainty
 * budgets, measurement sets, service measurements and certification capabilities that refer to it.
 */
using Sydabex.Core.Entity;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Levels;
using Sydabex.Entities.Measurements;
using Sydabex.Entities.Sites;
using System.Collections.Generic;

namespace Sydabex.Entities.Companies
{
    public class Technique : BaseEntity
    {
        public int CompanyId { get; set; }

        public int MeasuredQuantityId { get; set; }

        public string TechniqueName { get; set; }

        public string TechniqueDescription { get; set; }

        public string DocumentNumber { get; set; }

        public string DocumentSection { get; set; }

        public virtual Company Company { get; set; }

        public virtual ToolType MeasuredQuantity { get; set; }

        public virtual ICollection<UncertaintyBudget> UncertaintyBudgets { get; set; }

        public virtual ICollection<MeasurementSet> MeasurementSets { get; set; }

        public virtual ICollection<ServiceMeasurement> ServiceMeasurements { get; set; }

        public virtual ICollection<CertificationCapability> CertificationCapabilities { get; set; }
    }
}
