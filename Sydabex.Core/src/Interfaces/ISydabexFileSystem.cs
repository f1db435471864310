/*
 * Declares file-system operations: launching a file or URI, listing a folder's file paths, and
 * saving or removing named files in a folder.
 */
using System.Threading.Tasks;

namespace Sydabex.Core.Interfaces
{
    public interface ISydabexFileSystem
    {
        Task LaunchFileAsync(string filePath);
        Task LaunchUriAsync(string uri);
        string[] FilesPathListAsync(string folderPath);
        Task SaveFileAsync(byte[] file, string folderPath, string fileName);
        Task RemoveFileAsync(string folderPath, string fileName);
    }
}
