/*
 * Names a report variable within one company; ReportVariableValue rows refer to it by
 * ReportVariableId.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
    public class ReportVariable : BaseEntity
    {
        #region Model Properties
        public int CompanyId { get; set; }
        public string VariableName { get; set; }
        #endregion
    }
}
