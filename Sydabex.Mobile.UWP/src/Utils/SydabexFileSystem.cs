/*
 * Opens, lists, saves and deletes files under the app's local data folder, and launches files or
 * URIs in their default handlers. Every folder and file argument is a path relative to that
 * folder.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Sydabex.Core.Interfaces;
using Windows.Storage;
using Windows.System;

namespace Sydabex.Mobile.UWP.Utils
{
    class SydabexFileSystem : ISydabexFileSystem
    {
        public async Task LaunchFileAsync(string filePath)
        {
            StorageFile file = await ApplicationData.Current.LocalFolder.GetFileAsync(filePath);

            await Launcher.LaunchFileAsync(file);
        }
        public async Task LaunchUriAsync(string uri)
        {
            await Launcher.LaunchUriAsync(new Uri(uri));
        }

        /// <summary>
        /// Returns full paths rather than bare names, and returns an empty array instead of
        /// throwing when the folder is absent. The method runs synchronously.
        /// </summary>
        public string[] FilesPathListAsync(string folderPath)
        {
            if (Directory.Exists(Path.Combine(ApplicationData.Current.LocalFolder.Path, folderPath)))
            {
                return Directory.GetFiles(Path.Combine(ApplicationData.Current.LocalFolder.Path, folderPath));
            }
            else return new string[0];
        }

        public async Task SaveFileAsync(byte[] file, string folderPath, string fileName)
        {
            // Create save folder file if is not existing
            bool exists = Directory.Exists(Path.Combine(ApplicationData.Current.LocalFolder.Path, folderPath));

            if (!exists)
            {
                Directory.CreateDirectory(Path.Combine(ApplicationData.Current.LocalFolder.Path, folderPath));
            }

            //Saving the file in the folder
            using (FileStream outStream = File.Open(Path.Combine(ApplicationData.Current.LocalFolder.Path, folderPath, fileName), FileMode.Create))
            {
                await outStream.WriteAsync(file, 0, file.Length);
            }
        }

        public async Task RemoveFileAsync(string folderPath, string fileName)
        {
            bool exists = Directory.Exists(Path.Combine(ApplicationData.Current.LocalFolder.Path, folderPath));

            if (exists)
            {
                // Only the folder's existence is checked first, so a missing file inside an
                // existing folder makes GetFileAsync throw.
                StorageFile file = await ApplicationData.Current.LocalFolder.GetFileAsync(folderPath + "\\" + fileName);

                await file.DeleteAsync();
            }
        }
    }
}
