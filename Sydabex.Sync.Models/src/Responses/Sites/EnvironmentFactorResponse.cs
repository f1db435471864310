/*
 * Records one environmental factor for an environment, optionally at a station: the factor enum
 * and name, a nullable value with units, valid and warning ranges, the measuring tool's details
 * and calibration due date, expiry parts and a calculated flag.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Sync.Models.Responses.Sites
{
    public sealed class EnvironmentFactorResponse : BaseResponse
    {
        public int              EnvironmentId { get; set; }

        public int?             StationId { get; set; }
        
        public EnvironmentFactors FactorId { get; set; }
        
        public string           FactorName { get; set; }
        
        public decimal?         FactorValue { get; set; }

        public string           FactorUom { get; set; }
        
        public string           ValidUom { get; set; }
        
        /// <summary>
        /// Nullable bounds; either side may be absent, and nothing here checks that the minimum
        /// does not exceed the maximum.
        /// </summary>
        public decimal?         ValidRangeMin { get; set; }

        public decimal?         ValidRangeMax { get; set; }
        
        public string           ToolName { get; set; }
        
        public string           ToolSerialNumber { get; set; }
        
        public string           ToolTag { get; set; }
        
        public int?             ToolTypeId { get; set; }
        
        /// <summary>
        /// Expiry is split over three nullable ints that the type never combines; a reader joining
        /// them would get, e.g., 1, 2 and 30 as 26 hours 30 minutes.
        /// </summary>
        public int?             ExpirationDays { get; set; }
        
        public int?             ExpirationHours { get; set; }
        
        public int?             ExpirationMinutes { get; set; }
        
        public decimal?         WarningRangeMin { get; set; }
        
        public decimal?         WarningRangeMax { get; set; }
        
        public DateTime?        ToolCalibrationDue { get; set; }
        
        public bool             IsCalculated { get; set; }

        /// <summary>
        /// A plain DateTime, not nullable, so an unset value is DateTime.MinValue.
        /// </summary>
        public DateTime         UpdatedOnUtc { get; set; }
    }
}
