/*
 * Base for the report facades. It holds the file system and stores rendered report bytes in a
 * folder derived from a container name and an id.
 */
namespace Sydabex.Mobile.Reporting.Service.Reports;

using System.Threading.Tasks;
using Core.Interfaces;
using Core.Utils;
using Domain.Models.Reports;

internal class BaseReportFacade
{
    private readonly ISydabexFileSystem _sydabexFileSystem;
    public BaseReportFacade(ISydabexFileSystem sydabexFileSystem)
    {
        _sydabexFileSystem = sydabexFileSystem;
    }
    
    protected async Task SaveReportAsync(string fileContainer, byte[] report, int id, string fileName, ReportDefinition reportDefinition)
    {
        // Null or empty bytes are skipped without saving anything.
        if (report == null || report.Length == 0) return;
        var folderPath = FilePathUtils.GetReportFolderPath(fileContainer, id);
        await _sydabexFileSystem.SaveFileAsync(report, folderPath, fileName);
    }
}
