namespace Sydabex.Core.Interfaces
{
    /// <summary>
    /// The installed application's four-part version, read from the platform package.
    /// </summary>
    public interface IAppVersion
    {
        string AppVersion { get; }
    }
}
