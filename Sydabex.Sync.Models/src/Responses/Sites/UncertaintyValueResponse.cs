/*
 * Holds one uncertainty value row, optionally tied to a component: a nullable range, gain, offset
 * and value, units, parameter name, a range enum and optional influence type, units and bounds.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Sites
{
    public sealed class UncertaintyValueResponse : BaseResponse
    {
        public int?             UncertaintyComponentId { get; set; }

        public double?          RangeMin { get; set; }
        
        public double?          RangeMax { get; set; }
        
        public double?          Gain { get; set; }
        
        public double?          Offset { get; set; }
        
        /// <summary>
        /// Every numeric field here is a nullable double, so each can be absent on its own.
        /// </summary>
        public double?          Value { get; set; }
        
        public int?             UnitsId { get; set; }

        public string           ParameterName { get; set; }
        
        public UncertaintyValueRange ValueRange { get; set; }
        
        public InfluenceType?       InfluenceType { get; set; }
        
        public int?                 InfluenceUnitsId { get; set; }
        
        public double?              InfluenceMin { get; set; }
        
        public double?              InfluenceMax { get; set; }
        
        public string           InfluenceTypeName { get; set; }
    }
}
