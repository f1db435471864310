/// System Namespaces
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Measurements;

public sealed class EmployeeToolSelectionResponse : BaseResponse
{
    /// <summary>
    /// EmployeeId and ToolId are plain ints, so a new instance holds 0 in both until set.
    /// ParameterId, AssetId and ServiceOrderId are nullable and stay null when absent.
    /// </summary>
    public int EmployeeId { get; set; }
    
    public int ToolId { get; set; }
    
    public int? ParameterId { get; set; }
    
    public bool IsPrimaryTool { get; set; }
    
    public bool IsAuxiliaryTool { get; set; }
    
    /// <summary>
    /// SelectionScope and RuleSelectionScope share one enum type but are two separate values, and
    /// nothing here keeps them equal.
    /// </summary>
    public RuleSelectionScope SelectionScope { get; set; }
    
    public RuleSelectionScope RuleSelectionScope { get; set; }
    
    public int? AssetId { get; set; }
    
    public int? ServiceOrderId { get; set; }
    
    public DateTime? SelectionDate { get; set; }
    
    public byte[] DataVersion { get; set; }
}
