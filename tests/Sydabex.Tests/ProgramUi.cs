using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Sydabex.Tests
{
    /// <summary>The host's platform as its start sets it up: a UI thread of its own (the host's loop), its desktop device (the system styles are ProgramContainer's).</summary>
    internal static class ProgramUi
    {
        private static readonly Assembly Host = Assembly.Load("Sydabex.Host");

        private static readonly Lazy<IPlatformServices> Platform = new Lazy<IPlatformServices>(() => (IPlatformServices)Activator.CreateInstance(
            Host.GetType("Sydabex.Host.PlatformServices"), Activator.CreateInstance(Host.GetType("Sydabex.Host.UiLoop"))));

        /// <summary>Makes the one platform of the run current again (other tests set platforms of their own).</summary>
        public static void UseHostPlatform()
        {
            Device.PlatformServices = Platform.Value;
            Device.Info = (DeviceInfo)Activator.CreateInstance(Host.GetType("Sydabex.Host.DesktopDeviceInfo"));
        }
    }
}
