
/*
 * Ties a named Excel form to a measurement set on one service order item.
 */
namespace Sydabex.Mobile.Reporting.Storage.Views
{
    public sealed class ExcelFormView : Sydabex.Database.Interfaces.IQueryView
    {
        public int ServiceOrderItemId { get; set; }
        public int MeasurementSetId { get; set; }
        public string ExcelFormName { get; set; }
    }
}
