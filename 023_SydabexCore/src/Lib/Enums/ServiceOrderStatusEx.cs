namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Order statuses by the names the order workflow uses for them.
    /// </summary>
    public static class ServiceOrderStatusEx
    {
        /// <summary>
        /// An order created on the device that has not been submitted yet.
        /// </summary>
        public const ServiceOrderStatus NotSubmitted = ServiceOrderStatus.New;

        public const ServiceOrderStatus Completed = ServiceOrderStatus.Completed;
    }
}
