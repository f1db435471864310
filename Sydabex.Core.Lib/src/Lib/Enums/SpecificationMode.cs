namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// How a specification is evaluated.
    /// </summary>
    public enum SpecificationMode
    {
        None = 0,
        ConformityInSpecification = 1
    }
}
