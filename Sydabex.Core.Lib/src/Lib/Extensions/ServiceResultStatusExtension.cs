using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Extensions
{
    public static class ServiceResultStatusExtension
    {
        /// <summary>
        /// The asset record result of an order item result. Both enums share their values, so
        /// "no result" stays NotPerformed and NA__INCOMPLETE__ESCALATED stays escalated.
        /// </summary>
        public static AssetServiceResultStatus ToAssetServiceResult(this ServiceResultStatus status)
        {
            return (AssetServiceResultStatus)(int)status;
        }

        /// <summary>
        /// A missing as-found or as-left result becomes NotPerformed.
        /// </summary>
        public static AssetServiceResultStatus ToAssetServiceResult(this ServiceResultStatus? status)
        {
            return status.HasValue ? status.Value.ToAssetServiceResult() : AssetServiceResultStatus.NotPerformed;
        }
    }
}
