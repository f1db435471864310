/*
 * Declares composition of report file names for whole orders, single items and uploaded files.
 * Each call returns a file name, a book name and the file name without its extension. The upload
 * variant is synchronous and takes an optional item id.
 */
using System.Threading.Tasks;
using Sydabex.Data.Views.Orders;

namespace Sydabex.Mobile.Reporting.Service.Services.Interface;

public interface IReportNameService
{
    Task<(string filename, string bookName, string fileNameWithoutExtension)>
        ComposeOrderReportFileNameAsync(int reportDefinitionId, int serviceOrderId);

    Task<(string filename, string bookName, string fileNameWithoutExtension)>
        ComposeOrderItemReportFileNameAsync(int reportDefinitionId, ItemVariableReportView variableView);

    (string filename, string bookName, string fileNameWithoutExtension) ComposeUploadFileName(int serviceOrderId,
        int? serviceOrderItemId, string fileName);
}
