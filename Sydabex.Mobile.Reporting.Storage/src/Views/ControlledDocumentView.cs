
/*
 * Links a controlled document's name and file name to one service order item.
 */
namespace Sydabex.Mobile.Reporting.Storage.Views
{
    public sealed class ControlledDocumentView : Sydabex.Database.Interfaces.IQueryView
    {
        public int ServiceOrderItemId { get; set; }
        public string DocumentName { get; set; }
        public string FileName { get; set; }
    }
}
