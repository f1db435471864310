/*
 * Declares an awaitable add and a synchronous remove, each taking an object array plus a table
 * name.
 */
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Storage.Repositories.Interfaces
{
    public interface IAddSynchronized
    {
        Task AddSynchronizedEntitiesToContextAsync(object[] entityObjects, string tableName);

        void RemoveSynchronizedEntitiesFromContext(object[] entityObjects, string tableName);
    }
}
