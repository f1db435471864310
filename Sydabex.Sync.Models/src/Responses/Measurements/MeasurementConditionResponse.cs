/// System Namespaces        
using System;

namespace Sydabex.Sync.Models.Responses.Measurements;

public sealed class MeasurementConditionResponse : BaseResponse
{
    public int ServiceOrderItemId { get; set; }
    
    public bool IsSandbox { get; set; }
    
    /// <summary>
    /// LastModifiedOnUtc may be null, and DataVersion is carried as a raw byte array.
    /// </summary>
    public DateTime? LastModifiedOnUtc { get; set; }
    
    public byte[] DataVersion { get; set; }
}
