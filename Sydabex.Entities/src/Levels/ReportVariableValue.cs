/*
 * Holds the string value that one ReportVariable takes in one ReportDefinition. The two are joined
 * by required integer keys.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Levels
{
    public class ReportVariableValue : BaseEntity
    {
        public string VariableValue { get; set; }

        public int ReportVariableId { get; set; }

        public int ReportDefinitionId { get; set; }

        public virtual ReportVariable ReportVariable { get; set; }

        public virtual ReportDefinition ReportDefinition { get; set; }
    }
}
