using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// A primary or secondary tool an employee selected for a parameter, with the scope the
    /// selection applies to (asset, order, session).
    /// </summary>
    public class EmployeeToolSelectionView
    {
        public int ToolId { get; set; }

        public int? ParameterId { get; set; }

        public int ToolTypeId { get; set; }

        public bool IsPrimary { get; set; }

        public RuleSelectionScope RuleSelectionScope { get; set; }

        public string SessionToken { get; set; }

        public int? AssetId { get; set; }

        public int? ServiceOrderId { get; set; }

        public DateTime? SelectionDate { get; set; }
    }
}
