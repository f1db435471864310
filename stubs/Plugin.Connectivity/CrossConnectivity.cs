// Stand-in for Xam.Plugin.Connectivity: IsConnected reports whether the machine has a network
// interface that is up, other than the loopback one.
using System.Linq;
using System.Net.NetworkInformation;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static Connectivity Current { get; } = new Connectivity();
    }

    public class Connectivity
    {
        public bool IsConnected => NetworkInterface.GetAllNetworkInterfaces().Any(item =>
            item.OperationalStatus == OperationalStatus.Up &&
            item.NetworkInterfaceType != NetworkInterfaceType.Loopback);
    }
}
