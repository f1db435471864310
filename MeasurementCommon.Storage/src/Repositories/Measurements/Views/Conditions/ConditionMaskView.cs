using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views.Conditions
{
    /// <summary>
    /// View model for handling condition mask.
    /// </summary>
    public class ConditionMaskView
    {
        /// <summary>
        /// Service order item identity.
        /// </summary>
        public int ServiceOrderItemId { get; set; }
        /// <summary>
        /// Measurement batch identity.
        /// </summary>
        public int MeasurementBatchId { get; set; }
        /// <summary>
        /// Batch type (As found, As left batches). 
        /// </summary>
        public MeasurementBatchType BatchType { get; set; }
        /// <summary>
        /// Environment mask to condition for measurement set.
        /// </summary>
        public EnvironmentMask Mask { get; set; }

        /// <summary>
        /// True if measurement batch type is <see cref="MeasurementBatchType.AsFound"/> and it belongs to the correct service order item. 
        /// </summary>
        /// <param name="serviceOrderItemId">Service order item identity to compare with.</param>
        /// <returns>True if batch is as found type</returns>
        public bool AsFound(int serviceOrderItemId)
        {
            // Both the item and the batch type must match, so an as found batch of another item
            // returns false.
            return ServiceOrderItemId == serviceOrderItemId && BatchType == MeasurementBatchType.AsFound;
        }

        /// <summary>
        /// True if measurement batch type is <see cref="MeasurementBatchType.AsLeft"/> and it belongs to the correct service order item. 
        /// </summary>
        /// <param name="serviceOrderItemId">Service order item identity to compare with.</param>
        /// <returns>True if batch is as left type</returns>
        public bool AsLeft(int serviceOrderItemId)
        {
            // Same rule as AsFound, applied to the as left batch.
            return ServiceOrderItemId == serviceOrderItemId && BatchType == MeasurementBatchType.AsLeft;
        }
    }
}
