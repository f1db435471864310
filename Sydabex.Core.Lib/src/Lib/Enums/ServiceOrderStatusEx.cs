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

        /// <summary>
        /// An order whose work is done (the header's "Ready"): Ready, as the header shows it and the sync reports it.
        /// </summary>
        public const ServiceOrderStatus Completed = ServiceOrderStatus.Ready;
    }
}
