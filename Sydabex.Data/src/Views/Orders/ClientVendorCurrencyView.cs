/*
 * Pairs a client-vendor relationship id with a currency id, as a plain two-field row with no
 * behavior.
 */
using System.Diagnostics.CodeAnalysis;

namespace Sydabex.Data.Views.Orders
{
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public class ClientVendorCurrencyView
    {
        public int ClientVendorId { get; set; }

        public int CurrencyId { get; set; }
    }
}
