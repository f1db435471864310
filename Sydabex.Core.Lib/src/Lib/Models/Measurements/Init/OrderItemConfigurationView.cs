using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Measurements.Init
{
    /// <summary>
    /// What building a measurement form needs to know about an order item: its asset, channel
    /// count, standard groups, the client/vendor companies and the asset's category.
    /// </summary>
    public class OrderItemConfigurationView
    {
        public bool AnyTasks { get; set; }

        public int ServiceOrderItemId { get; set; }

        public int AssetId { get; set; }

        public int? ChannelCount { get; set; }

        public int? AsLeftStandardGroupId { get; set; }

        public int? AsFoundStandardGroupId { get; set; }

        public string AsLeftStandardGroupName { get; set; }

        public string AsFoundStandardGroupName { get; set; }

        public int? ServiceLevelStandardId { get; set; }

        public int VendorCompanyId { get; set; }

        public int ClientCompanyId { get; set; }

        public int CategoryId { get; set; }

        /// <summary>
        /// An item without a channel count is measured on one channel.
        /// </summary>
        public int GetChannelCountOrDefault()
        {
            return ChannelCount ?? 1;
        }

        /// <summary>
        /// The standard group name of the batch's own side; other batch types have none.
        /// </summary>
        public string GetStandardGroupName(MeasurementBatchType batchType)
        {
            switch (batchType)
            {
                case MeasurementBatchType.AsFound:
                    return AsFoundStandardGroupName;
                case MeasurementBatchType.AsLeft:
                    return AsLeftStandardGroupName;
                default:
                    return null;
            }
        }
    }
}
