/*
 * Opens the folder that holds a given log file in the system file browser with that file selected,
 * after first placing a fixed text on the clipboard.
 */
using System;
using System.Threading.Tasks;
using Windows.ApplicationModel.DataTransfer;
using Windows.Storage;
using Windows.System;
using Sydabex.Core.Interfaces;

namespace Sydabex.Mobile.UWP.Utils
{
    class UwpLogShare : ILogShare
    {
        public async Task Share(string filePath)
        {
            // A null or blank path skips everything, and the task completes without touching the
            // clipboard or opening a folder.
            if (!string.IsNullOrWhiteSpace(filePath))
            {

                DataPackage dataPackage = new DataPackage();
                dataPackage.SetText("support@vendor.example");


                Clipboard.SetContent(dataPackage);


                // The path must name an existing file, because its parent folder is resolved from
                // it and the file itself is passed as the item to select.
                StorageFile storageFile = await StorageFile.GetFileFromPathAsync(filePath);
                StorageFolder storageFolder = await storageFile.GetParentAsync();
                FolderLauncherOptions options = new FolderLauncherOptions();
                options.ItemsToSelect.Add(storageFile);
                await Launcher.LaunchFolderAsync(storageFolder, options);
            }
        }
        public Task ShareBugInfo(string screnshotPath)
        {
            throw new System.NotImplementedException();
        }
    }
}
