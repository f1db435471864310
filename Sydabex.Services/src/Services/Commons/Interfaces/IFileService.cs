/*
 * Lists report file names in a folder synchronously and removes a named file from a folder
 * asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Views.Reports;

namespace Sydabex.Services.Services.Commons.Interfaces
{
    public interface IFileService
    {
        List<OrderItemReportNameView> FileNamesList(string folderPath);

        Task RemoveFileAsync(string folderPath, string fileName);
    }
}
