/*
 * Builds a LoggerFactory whose added provider creates EFCoreLogger instances bound to the database
 * path.
 */
using Microsoft.Extensions.Logging;

namespace Sydabex.Mobile.Synchronization.Storage.Persistance.Context.Logger
{
    internal class EFCoreLoggerFactory : LoggerFactory
    {
        #region Ctors

        public EFCoreLoggerFactory(string dbPath)
        {
            this.AddProvider(new EFCoreLoggerProvider(dbPath));
        }

        #endregion Ctors
    }
}
