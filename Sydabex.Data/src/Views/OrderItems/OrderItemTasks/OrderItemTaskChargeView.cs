/*
 * Pairs a task's service charge with its order item's service total.
 */
namespace Sydabex.Data.Views.OrderItems.OrderItemTasks
{
    public class OrderItemTaskChargeView
    {
        public decimal? TaskServiceCharge { get; set; }

        public decimal? OrderItemServiceTotal { get; set; }
    }
}
