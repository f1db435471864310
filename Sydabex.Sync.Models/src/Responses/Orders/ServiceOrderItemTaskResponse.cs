/// System Namespaces
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Orders;

public sealed class ServiceOrderItemTaskResponse : BaseResponse
{
    public string TaskName { get; set; }
    
    public string TextValue { get; set; }
    
    public bool HideFromChecklist { get; set; }
    
    public ServiceTaskAvailability Availability { get; set; }
    
    /// <summary>
    /// ChecklistPassFail is a nullable bool, so it has three states: true, false, and null when
    /// unset.
    /// </summary>
    public bool? ChecklistPassFail { get; set; }
    
    public int DisplayOrder { get; set; }
    
    /// <summary>
    /// ServiceTaskId may be null while ServiceOrderItemId is required, so a task row can exist
    /// without a linked service task.
    /// </summary>
    public int? ServiceTaskId { get; set; }
    
    public int ServiceOrderItemId { get; set; }
    
    /// <summary>
    /// ServiceCharge, TimeSpent and Price are nullable decimals, and IsHourly and Override are
    /// stored flags. Nothing here multiplies time by price or applies the override.
    /// </summary>
    public decimal? ServiceCharge { get; set; }
    
    public decimal? TimeSpent { get; set; }
    
    public bool IsHourly { get; set; }
    
    public decimal? Price { get; set; }
    
    public string AsFoundDetails { get; set; }
    
    public string AsLeftDetails { get; set; }
    
    public string UpdatedBy { get; set; }
    
    public bool Override { get; set; }
    
    public byte[] DataVersion { get; set; }
    
    public DateTime UpdatedOnUtc { get; set; }

    public DateTime CreatedOnUtc { get; set; }
    
    public string ServiceTaskDescription { get; set; }

    public string ServiceLevelDescription { get; set; }
}
