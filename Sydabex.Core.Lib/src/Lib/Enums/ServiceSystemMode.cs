namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Mode of a service level or option; zero is not repair.
    /// </summary>
    public enum ServiceSystemMode
    {
        Regular = 0,
        InHouse = 1
    }
}
