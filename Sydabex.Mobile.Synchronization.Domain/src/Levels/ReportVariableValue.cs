/*
 * Stores a variable's value for one report definition as a string, referring to ReportVariable and
 * ReportDefinition by id.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
    public class ReportVariableValue : BaseEntity
    {
        #region Model Properties

        public string VariableValue { get; set; }
        public int ReportVariableId { get; set; }
        public int ReportDefinitionId { get; set; }
        #endregion
    }
}
