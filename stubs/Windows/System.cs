// Stand-in for Windows.System.Launcher (what it would open is written to the console),
// Windows.ApplicationModel's Package (the version is the host's assembly version, which plays the
// package manifest's), Windows.ApplicationModel.DataTransfer's clipboard (the same in-memory
// clipboard as Xamarin.Essentials here) and WebAuthenticationBroker's callback address.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Windows.Storage;

namespace Windows.System
{
    public sealed class FolderLauncherOptions
    {
        public IList<IStorageItem> ItemsToSelect { get; } = new List<IStorageItem>();
    }

    public static class Launcher
    {
        public static Task<bool> LaunchFileAsync(IStorageItem file)
        {
            Console.WriteLine("[Launcher] open file: " + file.Path);
            return Task.FromResult(true);
        }

        public static Task<bool> LaunchUriAsync(Uri uri)
        {
            Console.WriteLine("[Launcher] open address: " + uri.AbsoluteUri);
            return Task.FromResult(true);
        }

        public static Task<bool> LaunchFolderAsync(IStorageItem folder, FolderLauncherOptions options)
        {
            var selected = options.ItemsToSelect.Count == 0 ? string.Empty : " selecting " + string.Join(", ", options.ItemsToSelect.Select(item => item.Name));
            Console.WriteLine("[Launcher] open folder: " + folder.Path + selected);
            return Task.FromResult(true);
        }
    }
}

namespace Windows.ApplicationModel
{
    public struct PackageVersion
    {
        public ushort Major;
        public ushort Minor;
        public ushort Build;
        public ushort Revision;
    }

    public sealed class PackageId
    {
        internal PackageId()
        {
            var version = (Assembly.GetEntryAssembly() ?? typeof(PackageId).Assembly).GetName().Version;
            // An assembly version with only two parts reports Build and Revision as -1, and these
            // become 0 here. For example, 2.1 gives 2.1.0.0.
            Version = new PackageVersion
            {
                Major = (ushort)version.Major,
                Minor = (ushort)version.Minor,
                Build = (ushort)Math.Max(version.Build, 0),
                Revision = (ushort)Math.Max(version.Revision, 0),
            };
        }

        public PackageVersion Version { get; }
    }

    public sealed class Package
    {
        private Package()
        {
        }

        public static Package Current { get; } = new Package();

        public PackageId Id { get; } = new PackageId();
    }
}

namespace Windows.ApplicationModel.DataTransfer
{
    public sealed class DataPackage
    {
        internal string Text { get; private set; }

        /// <summary>
        /// Only text is kept here, while the Windows DataPackage can also carry other formats, such
        /// as bitmaps and links.
        /// </summary>
        public void SetText(string value)
        {
            Text = value;
        }
    }

    public static class Clipboard
    {
        public static void SetContent(DataPackage content)
        {
            Xamarin.Essentials.Clipboard.SetTextAsync(content?.Text).Wait();
        }
    }
}

namespace Windows.Security.Authentication.Web
{
    public static class WebAuthenticationBroker
    {
        public static Uri GetCurrentApplicationCallbackUri()
        {
            return new Uri("ms-app://sydabex.mobile.uwp/");
        }
    }
}
