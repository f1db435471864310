/*
 * Read model carrying an order's signature bytes and an optional signing time.
 */
using System;

namespace ServiceOrderCommon.Domain.Views
{
    public class OrderSignatureView
    {
        public int ServiceOrderId { get; set; }
        public byte[] Signature { get; set; }
        public DateTime? SignedOn { get; set; }
    }
}
