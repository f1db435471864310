/*
 * Runs batched async work in parallel and merges the results. The collection is split into chunks
 * of the given size, and each chunk's first and last elements, together with the chunk size, are
 * passed to processing, which returns that range's results. A static semaphore limits every call
 * in the process to four running batches at once. Results are keyed by getUniqueId, so a duplicate
 * id keeps whichever result was added first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Extensions;

namespace Sydabex.Core.Utils
{
    public static class ParallelExtensions
    {
        /// <summary>
        /// The semaphore is shared across all calls and all generic instantiations, so concurrent
        /// callers compete for the same four slots.
        /// </summary>
        private static readonly SemaphoreSlim Semaphore = new SemaphoreSlim(4);

        public static async Task<List<TResult>> ProcessInParallel<TResult, TCollectionData>(
            this ICollection<TCollectionData> collection,
            int processRecordsCountInSingleTask,
            Func<int, TCollectionData, TCollectionData, Task<List<TResult>>> processing,
            Func<TResult, int> getUniqueId)
        {
            var dic = new ConcurrentDictionary<int, TResult>();
            await Task.WhenAll(collection.Split(processRecordsCountInSingleTask)
                                .Select(item => item.ToArray()).Select(async item =>
                                {
                                    await Semaphore.WaitAsync();
                                    try
                                    {
                                        // Only the chunk's bounds reach the processing delegate,
                                        // which is expected to cover the whole range between them.
                                        foreach (var items in await processing(processRecordsCountInSingleTask, item.First(), item.Last()))
                                        {
                                            var uniqueId = getUniqueId(items);
                                            dic.TryAdd(uniqueId, items);
                                        }
                                    }
                                    finally
                                    {
                                        // Releasing in the finally block frees the slot even when
                                        // processing throws; Task.WhenAll then rethrows that
                                        // failure.
                                        Semaphore.Release();
                                    }
                                })
                                .ToList());
            // The dictionary is enumerated in no defined order, so the result order does not
            // follow the input.
            return dic.Select(item => item.Value).ToList();
        }
    }
}
