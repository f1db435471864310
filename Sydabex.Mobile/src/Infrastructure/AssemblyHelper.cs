/*
 * Builds the list of assemblies the mobile app works with: one platform-specific assembly chosen
 * from Device.RuntimePlatform, followed by a fixed set of shared assemblies loaded by name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Xamarin.Forms;

namespace Sydabex.Mobile.Infrastructure
{
    internal static class AssemblyHelper
    {
        /// <summary>
        /// Returns a new list on each call, with the platform assembly first and then the shared
        /// ones in the order written. Any Assembly.Load that cannot find its name throws, so no
        /// partial list is returned.
        /// </summary>
        public static List<Assembly> GetAssemblies()
        {
            var listAssemblies = new List<Assembly>();
            // Only "Android", "UWP" and "iOS" are matched. Any other platform string throws
            // NotImplementedException carrying that string.
            switch (Device.RuntimePlatform)
            {
                case "Android":
                    listAssemblies.Add(Assembly.Load(new AssemblyName("Sydabex.Mobile.Droid")));
                    break;
                case "UWP":
                    listAssemblies.Add(Assembly.Load(new AssemblyName("Sydabex.Mobile.UWP")));
                    break;
                case "iOS":
                    listAssemblies.Add(Assembly.Load(new AssemblyName("Sydabex.Mobile.iOS")));
                    break;
                default:
                    throw new NotImplementedException(Device.RuntimePlatform);
            }
            // These thirteen are added for every platform, so a successful call always returns 14
            // entries.
            listAssemblies.Add(Assembly.Load(new AssemblyName("Sydabex.Shared.Enums")));
            listAssemblies.Add(Assembly.Load(new AssemblyName("Sydabex.Mobile")));
            listAssemblies.Add(Assembly.Load(new AssemblyName("Sydabex.Data")));
            listAssemblies.Add(Assembly.Load(new AssemblyName("Sydabex.Entities")));
            listAssemblies.Add(Assembly.Load(new AssemblyName("Sydabex.Http")));
            listAssemblies.Add(Assembly.Load(new AssemblyName("Sydabex.Services")));
            listAssemblies.Add(Assembly.Load(new AssemblyName("Sydabex.Mobile.Reporting.Service")));
            listAssemblies.Add(Assembly.Load(new AssemblyName("Sydabex.Mobile.Reporting.Storage")));
            listAssemblies.Add(Assembly.Load(new AssemblyName("Sydabex.Mobile.Synchronization.Services")));
            listAssemblies.Add(Assembly.Load(new AssemblyName("Sydabex.Mobile.Synchronization.Storage")));
            listAssemblies.Add(Assembly.Load(new AssemblyName("Sydabex.Authorization")));

            listAssemblies.Add(Assembly.Load(new AssemblyName("Measurement.Storage")));
            listAssemblies.Add(Assembly.Load(new AssemblyName("ServiceOrder.Storage")));
            return listAssemblies;
        }
    }
}
