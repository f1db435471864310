using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Measurements.Sandbox;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views.Conditions
{
    /// <summary>
    /// View model for measurement conditions for sandbox editing
    /// </summary>
    public sealed class MeasurementConditionView
    {
        /// <summary>
        /// Null means the condition was never modified.
        /// </summary>
        public DateTime? LastModifiedOnUtc { get; set; }
        public MeasurementBatchType BatchType { get; set; }
        public int ServiceOrderItemId { get; set; }
        public int MeasurementBatchId { get; set; }
        public int MeasurementPointId { get; set; }
        public int? ToolId { get; set; }
        public int? AssetId { get; set; }
        
        /// <summary>
        /// Read by NeedToUpdateEmptyFactors; when the mean is missing, this list must not be null.
        /// </summary>
        public List<ConditionFactorView> ConditionFactorViews { get; set; }
        public double? MeasurementMean { get; set; }
        public string VendorSiteName { get; set; }
        public bool TrackEnvironmentConditionsSeparately { get; set; }

        /// <summary>
        /// Fills from sandbox only when the condition was never modified and has no mean yet.
        /// </summary>
        public bool NeedToUpdateFromSandbox()
        {
            // Once either value is present, the condition is kept as it is.
            return (!LastModifiedOnUtc.HasValue && !MeasurementMean.HasValue);
        }

        /// <summary>
        /// Method for finding out which measurement conditions should be updated from sandbox.
        /// Some conditions may be filled when they were created, but some may be out of it that should be filled.
        /// </summary>
        /// <returns>True if measurement mean is not filled and at least one factor has no value.</returns>
        public bool NeedToUpdateEmptyFactors()
        {
            // When a mean exists, the factors are not refreshed, even if some are empty.
            if (!MeasurementMean.HasValue)
            { 
                // Find any value which is not filled and then update factors from sandbox again.
                return ConditionFactorViews.Any(item => !item.FactorValue.HasValue);
            }
            return false;
        }
    }

}
