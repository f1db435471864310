/*
 * Flat read model of a service order's vendor name and phone, order number, optional custom number
 * and internal flag.
 */
namespace ServiceOrderCommon.Domain.Views.ServiceOrder
{
    public class VendorServiceOrderProcessView
    {
        public int ServiceOrderId { get; set; }
        public string VendorCompanyName { get; set; }
        public string VendorPhone { get; set; }
        public int ServiceOrderNumber { get; set; }
        public string CustomOrderNumber { get; set; }
        public bool Internal { get; set; }
    }
}
