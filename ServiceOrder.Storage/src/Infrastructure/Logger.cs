/*
 * Adapts the application's ILogger interface onto ILoggingUtils, which has only three levels.
 * Fatal maps to error, and Debug and Trace both map to info. The exception overloads forward the
 * message and the exception's stack trace but not the exception's own message.
 */
using Sydabex.Core.Logging;
using System;
using ILogger = Sydabex.Core.Shared.Logging.ILogger;

namespace ServiceOrder.Storage.Infrastructure
{
    public class Logger : ILogger
    {
        private readonly ILoggingUtils _loggingUtils;

        public Logger(ILoggingUtils loggingUtils)
        {
            _loggingUtils = loggingUtils;
        }

        public void LogError(Exception ex, string message = null)
        {
            // A null ex throws NullReferenceException here, and a null message is passed through
            // as is.
            _loggingUtils.LogError(message, ex.StackTrace);
        }

        public void LogFatal(Exception ex, string message = null)
        {
            _loggingUtils.LogError(message, ex.StackTrace);
        }

        public void LogFatal(string message = null)
        {
            // string.Empty stands in for the stack trace when no exception is given.
            _loggingUtils.LogError(message, string.Empty);
        }

        public void LogError(string message)
        {
            _loggingUtils.LogError(message, string.Empty);
        }

        public void LogWarn(string message)
        {
            _loggingUtils.LogWarn(message);
        }

        public void LogDebug(string message)
        {
            _loggingUtils.LogInfo(message);
        }

        public void LogInfo(string message)
        {
            _loggingUtils.LogInfo(message);
        }

        public void LogTrace(string message)
        {
            _loggingUtils.LogInfo(message);
        }
    }
}
