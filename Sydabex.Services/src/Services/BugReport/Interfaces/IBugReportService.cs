/*
 * Shares a bug report; the call takes no input and returns no value.
 */
using System.Threading.Tasks;

namespace Sydabex.Services.Services.BugReport.Interfaces
{
    public interface IBugReportService
    {
        Task ShareBugReportAsync();
    }
}
