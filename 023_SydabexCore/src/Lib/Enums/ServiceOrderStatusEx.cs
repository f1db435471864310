namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Order statuses by the names the order workflow uses for them.
    /// </summary>
    public static class ServiceOrderStatusEx
    {
        /// <summary>
        /// An order created or copied on the device: pending, one of the statuses the order lists take.
        /// </summary>
        public const ServiceOrderStatus NotSubmitted = ServiceOrderStatus.Pending;

        public const ServiceOrderStatus Completed = ServiceOrderStatus.Completed;
    }
}
