namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// State of a service agreement.
    /// </summary>
    public enum ServiceAgreementStatus
    {
        Accepted
    }
}
