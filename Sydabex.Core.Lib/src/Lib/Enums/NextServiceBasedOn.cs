namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// What a schedule's next service date is based on.
    /// </summary>
    public enum NextServiceBasedOn
    {
    }
}
