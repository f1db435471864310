/*
 * Shares the log for a bug report. The path comes from ILoggingUtils and is passed straight to
 * ILogShare, whose task is returned without being awaited here, so any failure surfaces where the
 * caller awaits it.
 */
using System.Threading.Tasks;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Logging;
using Sydabex.Services.Services.BugReport.Interfaces;

namespace Sydabex.Services.Services.BugReport
{
    /// <summary>
    /// Hands the current log file to the platform's share service.
    /// </summary>
    internal sealed class BugReportService : IBugReportService
    {
        private readonly ILogShare _logShare;
        private readonly ILoggingUtils _loggingUtils;

        public BugReportService(ILogShare logShare, ILoggingUtils loggingUtils)
        {
            _logShare = logShare;
            _loggingUtils = loggingUtils;
        }

        public Task ShareBugReportAsync()
        {
            return _logShare.Share(_loggingUtils.LogFilePath());
        }
    }
}
