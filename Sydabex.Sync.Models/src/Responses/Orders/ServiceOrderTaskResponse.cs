/// System Namespaces
using System;

namespace Sydabex.Sync.Models.Responses.Orders;

public sealed class ServiceOrderTaskResponse : BaseResponse
{
    public int ServiceOrderId { get; set; }
    
    public string TaskName { get; set; }
    
    public int TaskOrder { get; set; }
    
    public string TaskDetails { get; set; }
    
    /// <summary>
    /// TimeSpent is a plain decimal that defaults to 0, while Price is nullable. StartTime and
    /// FinishTime are nullable and are not checked against TimeSpent.
    /// </summary>
    public decimal TimeSpent { get; set; }
    
    public DateTime? StartTime { get; set; }
    
    public DateTime? FinishTime { get; set; }
    
    public decimal? Price { get; set; }
    
    public bool IsHourly { get; set; }
    
    public byte[] DataVersion { get; set; }
}
