namespace Sydabex.Core.Shared.Views
{
    /// <summary>
    /// Keyless query type registered with the database context; no member of it is read.
    /// </summary>
    public class NextServiceDateView
    {
    }
}
