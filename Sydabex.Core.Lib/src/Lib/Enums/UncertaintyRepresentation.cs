namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// How an uncertainty component is represented.
    /// </summary>
    public enum UncertaintyRepresentation
    {
        DoNotConsider = 0,
        OneSigma = 1,
        Percent = 2,
        AbsolutePercent = 3
    }
}
