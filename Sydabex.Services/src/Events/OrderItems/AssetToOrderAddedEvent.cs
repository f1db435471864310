/*
 * Event carrying only a count of added assets, fixed when it is constructed.
 */
namespace Sydabex.Services.Events.OrderItems
{
    public sealed class AssetToOrderAddedEvent
    {
        public AssetToOrderAddedEvent(int countAddedAssets)
        {
            CountAddedAssets = countAddedAssets;
        }

        public int CountAddedAssets { get; }
    }
}
