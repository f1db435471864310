using System.Threading.Tasks;
using Sydabex.Data.Views.Orders;

namespace Sydabex.Mobile.Reporting.Service.Services.Interface;

/// <summary>
/// Returns the three parts a report file name is built from, not the finished name itself.
/// </summary>
public interface IReportNameService
{
    Task<(string reportDefinitionName, string serviceOrderNumber, string clientVendorNumber)>
        ComposeOrderReportFileNameAsync(int reportDefinitionId, int serviceOrderId);

    Task<(string reportDefinitionName, string serviceOrderNumber, string clientVendorNumber)>
        ComposeOrderItemReportFileNameAsync(int reportDefinitionId, ItemVariableReportView variableView);

    (string reportDefinitionName, string serviceOrderNumber, string clientVendorNumber) ComposeUploadFileName(int serviceOrderId,
        int? serviceOrderItemId, string fileName);
}
