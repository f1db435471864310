/// System Namespaces
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Measurements;

public sealed class MeasurementConditionFactorResponse : BaseResponse
{
    /// <summary>
    /// FactorId is typed as the EnvironmentFactors enum, not an int, so it holds one of that enum's
    /// values.
    /// </summary>
    public EnvironmentFactors FactorId { get; set; }
    
    public string FactorName { get; set; }
    
    public decimal? FactorValue { get; set; }
    
    /// <summary>
    /// Like FactorValue, Min, Max and Fluctuation are nullable decimals, so each can be missing on
    /// its own, and decimal keeps base-ten values such as 0.1 exact.
    /// </summary>
    public decimal? Min { get; set; }
    
    public decimal? Max { get; set; }
    
    public decimal? Fluctuation { get; set; }
    
    public string FactorUom { get; set; }
    
    public string ValidUom { get; set; }
    
    public decimal? ValidRangeMin { get; set; }
    
    public decimal? ValidRangeMax { get; set; }
    
    public bool IsCalculated { get; set; }
    
    public DateTime? LastModifiedOnUtc { get; set; }
    
    public int MeasurementConditionId { get; set; }
    
    public byte[] DataVersion { get; set; }
    
    /// <summary>
    /// UpdatedOnUtc is a plain DateTime and defaults to DateTime.MinValue when unset, unlike the
    /// nullable LastModifiedOnUtc above.
    /// </summary>
    public DateTime UpdatedOnUtc { get; set; }
}
