using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// An auxiliary tool an employee selected, with the scope the selection applies to.
    /// </summary>
    public class AuxiliaryToolSelectionView
    {
        public int ToolId { get; set; }

        public RuleSelectionScope RuleSelectionScope { get; set; }

        public string SessionToken { get; set; }

        public int? ServiceOrderId { get; set; }

        public DateTime? SelectionDate { get; set; }
    }
}
