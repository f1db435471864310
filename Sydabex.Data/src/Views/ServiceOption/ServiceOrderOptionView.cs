/*
 * Pairs a service order item id with the id of a service option chosen for it.
 */
namespace Sydabex.Data.Views.ServiceOption
{
    public class ServiceOrderOptionView
    {
        public int ServiceOrderItemId { get; set; }
        public int ServiceOptionId { get; set; }
    }
}
