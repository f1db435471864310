/*
 * Lists and removes the report files of a folder through ISydabexFileSystem. The listing turns
 * each path returned into an OrderItemReportNameView that holds only the file name.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.Interfaces;
using Sydabex.Data.Views.Reports;
using Sydabex.Services.Services.Commons.Interfaces;

namespace Sydabex.Services.Services.Commons
{
    /// <summary>
    /// Report files of a folder, through the platform file system.
    /// </summary>
    internal sealed class FileService : IFileService
    {
        private readonly ISydabexFileSystem _fileSystem;

        public FileService(ISydabexFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public List<OrderItemReportNameView> FileNamesList(string folderPath)
        {
            // Path.GetFileName strips the folder part, so a path ending in reports/a.pdf yields
            // "a.pdf".
            return _fileSystem.FilesPathListAsync(folderPath)
                .Select(path => new OrderItemReportNameView { FileName = Path.GetFileName(path) })
                .ToList();
        }

        public Task RemoveFileAsync(string folderPath, string fileName)
        {
            return _fileSystem.RemoveFileAsync(folderPath, fileName);
        }
    }
}
