/*
 * Declares a disposable unit of work that runs SQL text with argument objects. It can return
 * mapped rows, a first row, an id array or a single id, and its CompleteAsync returns an int.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Core.Persistance.Uow
{
    public interface IUnitOfWorkBase : IDisposable
    {
        /// <summary>
        /// Async query methods
        /// </summary>
        Task<List<T>> QueryAsync<T>(string sql, params object[] objects) where T : class;

        Task<T> QueryFirstAsync<T>(string sql, params object[] objects) where T : class;

        Task<int[]> QueryIdsAsync(string sql, params object[] objects);

        Task<int> QueryIdAsync(string sql, params object[] objects);

        Task<int> CompleteAsync();
    }
}
