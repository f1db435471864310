/*
 * Writes the SQL text of Entity Framework Core command messages to a daily file in a logs folder
 * beside the database file. EFCoreLoggerProvider gives each category its own instance carrying the
 * database path. Only the Database.Command category produces output. Each call formats the
 * message, makes sure the folder and file exist, then appends one line under a lock that all
 * instances share.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.Extensions.Logging;
using System;
using System.IO;

namespace Sydabex.Mobile.Synchronization.Storage.Persistance.Context.Logger
{
    internal class EFCoreLogger : ILogger
    {
        #region Fields

        /// <summary>
        /// Static, so loggers for the same database that write to the same daily file wait on one
        /// lock.
        /// </summary>
        private static readonly object _sqlLogLockObject = new object();

        #endregion Fields

        #region Private variables

        /// <summary>
        /// Fixed at construction and checked on every Log call to decide whether anything is
        /// written.
        /// </summary>
        private readonly string _categoryName;
        private readonly string _dbPath;

        #endregion Private variables

        #region Ctors

        public EFCoreLogger(string categoryName, string dbPath)
        {
            _categoryName = categoryName;
            _dbPath = dbPath;
        }

        #endregion Ctors

        #region Public methods

        public void Log<TState>(Microsoft.Extensions.Logging.LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            // Messages from every other category are dropped even though IsEnabled reports all
            // levels as enabled.
            if (_categoryName == LoggerCategory<DbLoggerCategory.Database.Command>.Name)
            {
                var dbQuery = formatter(state, exception);

                // The folder comes from the database path; for example, a database at data/app.db
                // logs into data/logs.
                string directoryPath = Path.Combine(Path.GetDirectoryName(_dbPath), "logs");
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }
                // The local date picks the file name in the form sql-yyyy-MM-dd.log, so messages
                // after midnight go to a new file.
                string sqlLogPath = Path.Combine(directoryPath, string.Format("sql-{0:yyyy-MM-dd}.log", DateTime.Now));

                if (!File.Exists(sqlLogPath))
                {
                    File.Create(sqlLogPath).Dispose();
                }
                lock (_sqlLogLockObject)
                {
                    // AppendText writes at the end of the file, so earlier queries from the same
                    // day are kept.
                    StreamWriter sw = File.AppendText(sqlLogPath);
                    sw.WriteLine(dbQuery);
                    sw.Close();
                    sw.Dispose();
                }
            }
        }

        public bool IsEnabled(Microsoft.Extensions.Logging.LogLevel logLevel)
        {
            // Every level counts as enabled; filtering happens only by category inside Log.
            return true;
        }

        public IDisposable BeginScope<TState>(TState state)
        {
            // No scope object is returned; a C# using statement over a null result is allowed.
            return null;
        }

        #endregion Public methods
    }
}
