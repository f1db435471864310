/*
 * Declares a logging contract with an Init step, error, info and warning entries, and a way to get
 * the log file's path.
 */
using System;

namespace Sydabex.Core.Logging
{
    public interface ILoggingUtils
    {

        void Init();

        void LogError(string message, string stackTrace);

        void LogError(Exception ex, string message);

        void LogInfo(string message);

        void LogWarn(string message);

        string LogFilePath();
    }
}
