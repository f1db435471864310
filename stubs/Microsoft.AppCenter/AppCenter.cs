// Stand-in for Microsoft.AppCenter: Start records which services were started and writes that to
// the console (the app's logger lives above the stand-ins). The app secret is not kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        private static readonly HashSet<Type> StartedServices = new HashSet<Type>();

        public static void Start(string appSecret, params Type[] services)
        {
            lock (StartedServices)
            {
                StartedServices.UnionWith(services ?? Array.Empty<Type>());
            }

            Console.WriteLine("[AppCenter] Start: " + string.Join(", ", (services ?? Array.Empty<Type>()).Select(item => item.Name)));
        }

        internal static bool IsStarted(Type service)
        {
            lock (StartedServices)
            {
                return StartedServices.Contains(service);
            }
        }
    }
}
