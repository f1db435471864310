/*
 * Chooses where selectable standards come from; each source has two or three alias names sharing
 * one value.
 */
namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Source of the standards offered for selection.
    /// </summary>
    public enum MeasurementStandardFilter
    {
        /// <summary>
        /// All shares 0 with PreviouslyUsed, so code switching on the value cannot tell them apart.
        /// </summary>
        PreviouslyUsed = 0,
        All = PreviouslyUsed,
        ByPreviouslyUsedStandards = PreviouslyUsed,
        Asset = 1,
        AssetRelated = Asset,
        ByAsset = Asset,
        Product = 2,
        ProductRelated = Product,
        ByProduct = Product,
        GenericProductType = 3,
        ByGenericText = GenericProductType,
        ProductFamily = 4,
        GenericCategory = ProductFamily,
        ByCategory = ProductFamily
    }
}
