// Stand-in for Xamarin.Essentials.Connectivity: NetworkAccess is Internet while the machine has a
// network interface that is up, other than the loopback one, and None otherwise.
using System.Linq;
using System.Net.NetworkInformation;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        None,
        Internet
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => NetworkInterface.GetAllNetworkInterfaces().Any(item =>
            item.OperationalStatus == OperationalStatus.Up &&
            item.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            ? NetworkAccess.Internet
            : NetworkAccess.None;
    }
}
