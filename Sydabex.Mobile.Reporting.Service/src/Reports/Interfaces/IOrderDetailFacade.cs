/*
 * Declares asynchronous order detail report generation for one service order.
 */
using System.Threading.Tasks;

namespace Sydabex.Mobile.Reporting.Service.Reports.Interfaces;

public interface IOrderDetailFacade
{
    Task GenerateReportByOrderAsync(int reportDefinitionId, int serviceOrderId);
}
