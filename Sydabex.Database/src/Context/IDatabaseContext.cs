/*
 * Exposes entity sets, the underlying DbConnection and asynchronous saving, so callers can mix EF
 * access with raw connection queries.
 */
using System;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;


namespace Sydabex.Database.Context
{
    /// <summary>
    /// IDatabaseContext
    /// </summary>
    public interface IDatabaseContext:IDisposable
    {
        DbSet<T> Set<T>() where T : class;

        DbConnection Connection { get; }

        Task<int> SaveChangesAsync(CancellationToken cancellationToken = default(CancellationToken));
    }
}
