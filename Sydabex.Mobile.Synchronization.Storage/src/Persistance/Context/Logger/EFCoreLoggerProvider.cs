/*
 * Creates an EFCoreLogger for each requested category and passes it the stored database path,
 * which sets where SQL logs are written.
 */
using Microsoft.Extensions.Logging;

namespace Sydabex.Mobile.Synchronization.Storage.Persistance.Context.Logger
{
    internal class EFCoreLoggerProvider : ILoggerProvider
    {
        #region Private variables

        private readonly string _dbPath;

        #endregion Private variables

        #region Ctors

        public EFCoreLoggerProvider(string dbPath)
        {
            _dbPath = dbPath;
        }

        #endregion Ctors

        #region Public

        public ILogger CreateLogger(string categoryName)
        {
            // A new logger is built on every call; none is cached.
            ILogger logger = new EFCoreLogger(categoryName, _dbPath);
            return logger;
        }

        /// <summary>
        /// There is nothing to release because the provider holds only a path string.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion Public
    }
}
