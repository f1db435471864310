/*
 * Holds a count of active sessions alongside a throttling value.
 */
namespace Sydabex.Mobile.Synchronization.Storage.Views;
public class SyncSessionView
{
    public int NumberOfActiveSessions { get; set; }
    public int Throttling { get; set; }
}
