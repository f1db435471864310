namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Kind of an uncertainty calculator parameter; parameters are grouped and ordered by it.
    /// </summary>
    public enum CalculatorParameterType
    {
        Time = 0,
        TestMeasurement = 1,
        InfluenceQuantity = 2,
        Parameter = 3
    }
}
