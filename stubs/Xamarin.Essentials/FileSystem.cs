// Stand-in for Xamarin.Essentials.FileSystem: the app's data folder is SYDABEX_DATA, else
// the user's local application data folder.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string AppDataDirectory
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable("SYDABEX_DATA");
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Sydabex");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }
    }
}
