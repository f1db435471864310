/*
 * Names a kind of tool or measured quantity, optionally filed under a Category, and collects the
 * tools, techniques, parameters, service measurements, measurement sets, environment factors and
 * uncertainty components that refer to it. Technique reaches it through MeasuredQuantityId.
 */
using Sydabex.Core.Entity;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Levels;
using Sydabex.Entities.Measurements;
using Sydabex.Entities.Sites;
using System.Collections.Generic;

namespace Sydabex.Entities.Commons
{
    public class ToolType : BaseEntity
    {
        public string ToolTypeName { get; set; }

        /// <summary>
        /// Nullable, so a tool type may stand outside any category.
        /// </summary>
        public int? CategoryId { get; set; }

        public virtual Category Category { get; set; }

        public virtual ICollection<Tool> Tools { get; set; }

        public virtual ICollection<Technique> Techniques { get; set; }

        public virtual ICollection<Parameter> Parameters { get; set; }

        public virtual ICollection<ServiceMeasurement> ServiceMeasurements { get; set; }

        public virtual ICollection<MeasurementSet> MeasurementSets { get; set; }

        public virtual ICollection<EnvironmentFactor> EnvironmentFactors { get; set; }

        public virtual ICollection<UncertaintyComponent> UncertaintyComponents { get; set; }
    }
}
