/*
 * Declares asynchronous asset summary report generation for a whole service order or a single
 * item, with optional start X and Y positions.
 */
using System.Threading.Tasks;

namespace Sydabex.Mobile.Reporting.Service.Reports.Interfaces;

public interface IAssetSummaryFacade
{
    Task GenerateReportByOrderAsync(int reportDefinitionId, int? startPositionX, int? startPositionY,
        int serviceOrderId);

    Task GenerateReportByItemAsync(int reportDefinitionId, int? startPositionX, int? startPositionY,
        int serviceOrderItemId);
}
