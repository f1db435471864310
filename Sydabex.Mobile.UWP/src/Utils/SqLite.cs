using Sydabex.Database.Interfaces;
using Windows.Storage;

namespace Sydabex.Mobile.UWP.Utils
{
    /// <summary>
    /// The local database is one file in the app's local folder.
    /// </summary>
    internal sealed class SqLite : ISqLite
    {
        public bool DbDebug => false;

        public string DbPath => System.IO.Path.Combine(ApplicationData.Current.LocalFolder.Path, "Sydabex.db3");
    }
}
