/*
 * Declares asynchronous asset detail report generation for a service order, either for several of
 * its items or for a single item.
 */
using System.Threading.Tasks;

namespace Sydabex.Mobile.Reporting.Service.Reports.Interfaces;

public interface IAssetDetailFacade
{
    Task GenerateReportsByOrderAsync(int serviceOrderId, int[] serviceOrderItemIds, int reportDefinition);
    Task GenerateReportsByItemAsync(int serviceOrderId, int serviceOrderItemId, int reportDefinitionId);
}
