/*
 * Query row linking an order item to its asset service record, asset and product, with the asset's
 * document number and section.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.AssetServiceRecords
{
    public sealed class AsrItemView : IQueryView
    {
        public int ServiceOrderItemId { get; set; }
        public int AssetServiceRecordId { get; set; }
        public int AssetId { get; set; }
        public int ProductId { get; set; }
        public string AssetDocumentNumber { get; set; }
        public string AssetDocumentSection { get; set; }
    }
}
