/*
 * Reports whether the device is connected at the moment of the call, using the Connectivity
 * plugin.
 */
using Plugin.Connectivity;

namespace Sydabex.Mobile.Helpers 
{
	public class NetworkStatus
	{
		public static bool InternetAvailable()
		{
			return CrossConnectivity.Current.IsConnected;
		}
	}
}
