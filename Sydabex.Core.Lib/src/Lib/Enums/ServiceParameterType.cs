namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Level a service parameter comes from.
    /// </summary>
    public enum ServiceParameterType
    {
        Level = 0,
        ClientLevel = 1,
        Option = 2,
        OverriddenLevel = 3,
        OverriddenClientLevel = 4
    }
}
