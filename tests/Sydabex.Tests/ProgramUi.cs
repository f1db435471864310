using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Sydabex.Tests
{
    /// <summary>The host's platform as its start sets it up: a UI thread of its own (the host's loop), its desktop device (the system styles are ProgramContainer's).</summary>
    internal static class ProgramUi
    {
        public static void UseHostPlatform()
        {
            var host = Assembly.Load("Sydabex.Host");
            Device.PlatformServices = (IPlatformServices)Activator.CreateInstance(host.GetType("Sydabex.Host.PlatformServices"),
                Activator.CreateInstance(host.GetType("Sydabex.Host.UiLoop")));
            Device.Info = (DeviceInfo)Activator.CreateInstance(host.GetType("Sydabex.Host.DesktopDeviceInfo"));
        }
    }
}
