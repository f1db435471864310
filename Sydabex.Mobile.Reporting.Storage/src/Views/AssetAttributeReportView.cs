
/*
 * Holds one attribute name and value pair for one asset, as an IQueryView row type.
 */
namespace Sydabex.Mobile.Reporting.Storage.Views
{
    public class AssetAttributeReportView : Sydabex.Database.Interfaces.IQueryView
    {
        public int AssetId { get; set; }
        public string AttributeName { get; set; }
        public string AttributeValue { get; set; }
    }
}
