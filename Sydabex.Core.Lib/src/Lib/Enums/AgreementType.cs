namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Kind of a service agreement.
    /// </summary>
    public enum AgreementType
    {
    }
}
