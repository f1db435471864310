namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Reading sequence of the double substitution entry logic; existing sets hold 0.
    /// </summary>
    public enum DoubleSubstitutionSequence
    {
    }
}
