/*
 * Writes application logs through Serilog to a date-named text file in the app's local data
 * folder, and also reports each error to App Center Analytics as an event. Init must run first: it
 * configures the global Serilog logger and sets the path that LogFilePath returns, which stays
 * null until then. Error entries carry the current company id and domain and a three-part package
 * version.
 */
using System;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Logging;
using Serilog;
using Windows.ApplicationModel;
using Windows.Storage;
using Microsoft.AppCenter.Analytics;

namespace Sydabex.Mobile.UWP.Utils
{
    public sealed class LoggingUtils : ILoggingUtils
    {
        string _path;
        public void Init()
        {
            string path = System.IO.Path.Combine(ApplicationData.Current.LocalFolder.Path, "logs");
            // The date is read once at Init, so a session that runs past midnight keeps writing to
            // the same file.
            string filename = $"qualerlog-{DateTime.Now:yyyy-MM-dd}.txt";

            _path = System.IO.Path.Combine(path, filename);

            // The size limit is 1 GiB per file.
            Serilog.Log.Logger = new LoggerConfiguration()
             .WriteTo.File(_path,
             outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level}] {Message}{NewLine}{Exception}",
             fileSizeLimitBytes: 1073741824)
             .CreateLogger();
        }

        public void LogError(string message, string stackTrace)
        {
            PackageVersion version = Package.Current.Id.Version;
            string errorMessage = $"Company - Id: {Sydabex.Mobile.App.CurrentCompanyId} Domain: {Sydabex.Mobile.App.CurrentDomain}{Environment.NewLine}" +
                $"Version - {version.Major}.{version.Minor}.{version.Build}{Environment.NewLine}" +
                $"[Error] {message + Environment.NewLine + stackTrace}";

            Serilog.Log.Error(errorMessage);

            Analytics.TrackEvent($"Critical Exception; Company - {Sydabex.Mobile.App.CurrentDomain} Version - {version.Major}.{version.Minor}.{version.Build}");
        }

        public void LogInfo(string message)
        {
            Serilog.Log.Information(message);
        }

        public void LogWarn(string message)
        {
            Serilog.Log.Warning(message);
        }

        public string LogFilePath()
        {
            return _path;
        }

        public void LogError(Exception ex, string message)
        {
            int level = 0;
            // Walks down at most three levels of inner exceptions. For example, an exception with
            // two nested inner exceptions gives three entries: the first with the given message,
            // the others with their own messages.
            while (level < 3)
            {
                level++;
                LogError(message, ex.StackTrace);
                if (ex.InnerException != null)
                {
                    message = ex.InnerException.Message;
                    ex = ex.InnerException;
                }
                else break;
            }
        }
    }
}
