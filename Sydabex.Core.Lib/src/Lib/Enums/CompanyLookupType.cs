namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Kind of a company lookup value.
    /// </summary>
    public enum CompanyLookupType
    {
    }
}
