namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Kind of an uncertainty calculator parameter; parameters are grouped and ordered by it.
    /// </summary>
    public enum CalculatorParameterType
    {
        Time = 0
    }
}
