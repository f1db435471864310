/*
 * Logging contract with one method per severity from trace to fatal; only error and fatal take an
 * exception, and with it the message is optional.
 */
using System;

namespace Sydabex.Core.Shared.Logging
{
    public interface ILogger
    {
        void LogError(Exception ex, string message = null);

        void LogError(string message);

        void LogFatal(Exception ex, string message = null);

        void LogFatal(string message = null);

        void LogWarn(string message);

        void LogDebug(string message);

        void LogInfo(string message);

        void LogTrace(string message);
    }
}
