namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Kinds of parameters a service measurement uses.
    /// </summary>
    public enum ServiceParameterMask
    {
    }
}
