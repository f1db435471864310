/*
 * Declares asynchronous order summary report generation for one service order.
 */
using System.Threading.Tasks;

namespace Sydabex.Mobile.Reporting.Service.Reports.Interfaces;

public interface IOrderSummaryFacade
{
    Task GenerateReportByOrderAsync(int reportDefinitionId, int serviceOrderId);
}
