namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Payment statuses by the names the order workflow uses for them.
    /// </summary>
    public static class PaymentStatusEx
    {
        /// <summary>
        /// A new order has no billable service yet, so no payment action is required.
        /// </summary>
        public const PaymentStatus NoBillableService = PaymentStatus.NoActionRequired;
    }
}
