/*
 * Reports the installed package's version as a four-part dotted string, including the revision
 * number, through the IAppVersion interface.
 */
using Sydabex.Core.Interfaces;
using Windows.ApplicationModel;

namespace Sydabex.Mobile.UWP.Utils
{
    class ApplicationVersion : IAppVersion
    {
        public string AppVersion
        {
            get
            {
                PackageVersion version = Package.Current.Id.Version;

                return $"{version.Major}.{version.Minor}.{version.Build}.{version.Revision}";
            }
        }
    }
}
