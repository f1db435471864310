/*
 * Reports the newest available application version string and whether that version is the
 * installed one.
 */
using System.Threading.Tasks;

namespace Sydabex.Services.Services.Application.Interfaces
{
    public interface IApplicationUpdatesService
    {
        Task<string> GetLastAvailableApplicationVersion();

        Task<bool> IsLastAvailableApplicationVersionInstalled();
    }
}
