namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// What the service tax applies to.
    /// </summary>
    public enum ServiceTaxationType
    {
        ByRepairs = 0
    }
}
