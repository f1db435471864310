/*
 * Holds a measurement tool search row that can carry an error text, and can set its ToolId from
 * the asset id.
 */
namespace Sydabex.Core.Lib.Models.Measurements
{
    public sealed class MeasurementToolSearchModel : MeasurementToolView
    {
        public string ErrorMessage { get; set; }

        public MeasurementToolSearchModel CreateInvalid(string error)
        {
            // Sets the error on this same instance and returns it, so a call can be chained; no
            // new object is made.
            ErrorMessage = error;
            return this;
        }

        public void UpdateToolId(bool isVendorAsset)
        {
            // ToolId becomes AssetId only when isVendorAsset is true, and null otherwise.
            ToolId = isVendorAsset ? AssetId : null;
        }
    }
}
