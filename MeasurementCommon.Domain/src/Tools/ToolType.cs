/*
 * A named kind of tool with an optional category id and timestamps; its tools, parameters and
 * measurement sets are reached through navigation collections.
 */
namespace MeasurementCommon.Domain.Models.Tools
{
    using global::MeasurementCommon.Domain.Models.Measurements;
    using Sydabex.Core.Entities;
    using System;
    using System.Collections.Generic;

    public class ToolType : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc
    {
        public string ToolTypeName { get; set; }

        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public int? CategoryId { get; set; }

        public virtual ICollection<Tool> Tools { get; set; }
        public virtual ICollection<Parameter> Parameters { get; set; }
        public virtual ICollection<MeasurementSet> MeasurementSets { get; set; }
    }
}
