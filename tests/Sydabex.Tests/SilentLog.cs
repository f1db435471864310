/*
 * Discards every log call and reports no log file path, so services built by AppServices can log
 * without producing output.
 */
using System;
using Sydabex.Core.Logging;

namespace Sydabex.Tests
{
    internal sealed class SilentLog : ILoggingUtils
    {
        public void Init() { }
        public void LogError(string message, string stackTrace) { }
        public void LogError(Exception ex, string message) { }
        public void LogInfo(string message) { }
        public void LogWarn(string message) { }
        public string LogFilePath() => null;
    }
}
