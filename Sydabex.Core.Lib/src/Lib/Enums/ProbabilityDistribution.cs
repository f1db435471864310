namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Probability distribution of an uncertainty component.
    /// </summary>
    public enum ProbabilityDistribution
    {
        Normal = 0,
        Rectangular = 1,
        Triangular = 2,
        UShaped = 3
    }
}
