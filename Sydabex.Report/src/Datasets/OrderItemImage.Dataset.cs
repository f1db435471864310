/*
 * Pairs one service order item id with an optional image held as bytes.
 */
using System;

namespace Sydabex.Report.Datasets
{
    [Serializable]
    public sealed class OrderItemImageReport
    {
        public int ServiceOrderItemId { get; set; }
        public byte[]? Image { get; set; }
    }
}
