namespace ServiceOrderCommon.Service.Extensions.ServiceOrders
{
    /// <summary>
    /// Order totals made of the sum over the order's items and the order-level parts, which belong
    /// to no item.
    /// </summary>
    public static class ServiceOrderTotalExtension
    {
        public static decimal? ComposeTotalParts(this decimal? itemsPartsTotal, decimal orderPartsTotal) =>
            itemsPartsTotal.GetValueOrDefault() + orderPartsTotal;

        public static decimal? ComposeTotalPartsBeforeDiscount(this decimal? itemsPartsTotalBeforeDiscount, decimal orderPartsTotalBeforeDiscount) =>
            itemsPartsTotalBeforeDiscount.GetValueOrDefault() + orderPartsTotalBeforeDiscount;

        public static decimal? ComposeTotalRepairs(this decimal? itemsRepairsTotal, decimal orderRepairsTotal) =>
            itemsRepairsTotal.GetValueOrDefault() + orderRepairsTotal;

        public static decimal ComposeIndividualPartsDiscount(this decimal itemsPartsDiscount, decimal orderPartsDiscount) =>
            itemsPartsDiscount + orderPartsDiscount;

        /// <summary>
        /// The per-part discounts plus the extra discount set on the order.
        /// </summary>
        public static decimal ComposeTotalPartsDiscount(this decimal individualPartsDiscount, decimal additionalPartsDiscount) =>
            individualPartsDiscount + additionalPartsDiscount;
    }
}
