namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Probability distribution of an uncertainty component.
    /// </summary>
    public enum ProbabilityDistribution
    {
    }
}
