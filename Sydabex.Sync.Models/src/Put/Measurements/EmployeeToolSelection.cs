/*
 * Carries one employee's tool selection as a plain settable record, with optional links to a
 * parameter, asset and service order, and a selection date that can be null. Id and UniqueId come
 * from PutBase.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Sync.Models.Put.Measurements
{
    public sealed class EmployeeToolSelection : PutBase
    {
        public int EmployeeId { get; set; }
        public int ToolId { get; set; }
        public int? ParameterId { get; set; }
        public bool IsPrimaryTool { get; set; }
        public bool IsAuxiliaryTool { get; set; }
        public RuleSelectionScope SelectionScope { get; set; }
        public int? AssetId { get; set; }
        public int? ServiceOrderId { get; set; }
        public string SessionToken { get; set; }
        public DateTime? SelectionDate { get; set; }
    }
}
