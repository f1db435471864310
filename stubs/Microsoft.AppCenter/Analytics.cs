// Stand-in for Microsoft.AppCenter.Analytics: an event is written to the console, as App Center
// would only send it once Analytics has been started.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            var details = properties == null || properties.Count == 0
                ? string.Empty
                : " {" + string.Join(", ", properties.Select(item => item.Key + "=" + item.Value)) + "}";
            var state = AppCenter.IsStarted(typeof(Analytics)) ? string.Empty : " (Analytics not started)";
            Console.WriteLine("[AppCenter] Event" + state + ": " + name + details);
        }
    }
}
