using Sydabex.Localization.Properties;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    public static class AssetServiceDataModelExtension
    {
        /// <summary>
        /// True when the given segment is the one-time service; false for none.
        /// </summary>
        public static bool IsOneTimeServiceSelected(this AssetServiceDataModel assetService)
        {
            return assetService != null && assetService.SegmentName == Resources.Common_OneTimeService;
        }
    }
}
