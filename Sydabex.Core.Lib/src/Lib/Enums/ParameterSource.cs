namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Where an uncertainty value takes its parameter from.
    /// </summary>
    public enum ParameterSource
    {
        FromPoint = 0
    }
}
