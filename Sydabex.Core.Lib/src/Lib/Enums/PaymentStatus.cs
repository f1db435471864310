namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Payment state of an order.
    /// </summary>
    public enum PaymentStatus
    {
        NoActionRequired = 0,
        Unpaid = 1,
        PaymentDue = 2,
        PaymentAfterDue = 3,
        Past_Due = PaymentAfterDue
    }
}
