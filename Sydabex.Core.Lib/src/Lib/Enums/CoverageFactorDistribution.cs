namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Distribution used to find the coverage factor of an uncertainty budget.
    /// </summary>
    public enum CoverageFactorDistribution
    {
        Normal = 0,
        StudentT = 1
    }
}
