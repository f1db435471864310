/*
 * Pairs an asset id with an optional schedule segment id that may be null.
 */
namespace Sydabex.Services.Descriptors.Assets
{
    public class CopyAssetDescriptor
    {
        public int AssetId { get; set; }

        public int? ScheduleSegmentId { get; set; }
    }
}
