/*
 * Groups of report types, numbered 0 to 9 with no aliases, one value per group.
 */
namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Group of report types offered together.
    /// </summary>
    public enum ReportTypeGroup
    {
        /// <summary>
        /// ServiceOrder is 0, so an unset group value reads as ServiceOrder.
        /// </summary>
        ServiceOrder = 0,
        SerialsReport = 1,
        Certificates = 2,
        Packaging = 3,
        SummaryReport = 4,
        DetailReport = 5,
        AssetSummaryReport = 6,
        AssetDetailReport = 7,
        ItemAssetCertificateProvider = 8,
        ItemAssetLabelProvider = 9
    }
}
