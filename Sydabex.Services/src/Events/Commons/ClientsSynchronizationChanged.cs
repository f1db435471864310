namespace Sydabex.Services.Events.Commons
{
    /// <summary>
    /// An event that is sent when an action occurs that may be relevant to client synchronization.
    /// </summary>
    internal class ClientsSynchronizationChanged
    {
    }
}
