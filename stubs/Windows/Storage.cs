// Stand-in for Windows.Storage: the app's local folder is a folder on disk, the data folder the
// host is given (Xamarin.Essentials.FileSystem.AppDataDirectory, from SYDABEX_DATA). Names may use
// '\' or '/' between folders, as on Windows; a missing file gives FileNotFoundException.
using System;
using System.IO;
using System.Threading.Tasks;
using IOPath = System.IO.Path;

namespace Windows.Storage
{
    public interface IStorageItem
    {
        string Name { get; }

        string Path { get; }
    }

    public sealed class ApplicationData
    {
        private ApplicationData()
        {
        }

        public static ApplicationData Current { get; } = new ApplicationData();

        public StorageFolder LocalFolder => new StorageFolder(Xamarin.Essentials.FileSystem.AppDataDirectory);
    }

    public sealed class StorageFolder : IStorageItem
    {
        internal StorageFolder(string path)
        {
            Path = path;
        }

        public string Name => IOPath.GetFileName(Path);

        public string Path { get; }

        public Task<StorageFile> GetFileAsync(string name)
        {
            return StorageFile.GetFileFromPathAsync(IOPath.Combine(Path, name.Replace('\\', '/')));
        }
    }

    public sealed class StorageFile : IStorageItem
    {
        private StorageFile(string path)
        {
            Path = path;
        }

        public string Name => IOPath.GetFileName(Path);

        public string Path { get; }

        public static Task<StorageFile> GetFileFromPathAsync(string path)
        {
            if (!File.Exists(path))
            {
                return Task.FromException<StorageFile>(new FileNotFoundException("The system cannot find the file specified.", path));
            }

            return Task.FromResult(new StorageFile(IOPath.GetFullPath(path)));
        }

        public Task<StorageFolder> GetParentAsync()
        {
            return Task.FromResult(new StorageFolder(IOPath.GetDirectoryName(Path)));
        }

        public Task DeleteAsync()
        {
            // File.Delete raises no error for a file that is already gone, so this completes
            // either way, unlike the Windows call, which fails with FileNotFoundException when the
            // file no longer exists.
            File.Delete(Path);
            return Task.CompletedTask;
        }
    }
}
