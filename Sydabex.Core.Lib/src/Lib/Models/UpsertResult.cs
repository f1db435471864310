using System.Collections.Generic;
using System.Linq;

namespace Sydabex.Core.Lib.Models
{
    /// <summary>
    /// Outcome of matching wanted items against existing ones: the items to insert (New) and the
    /// existing items that were matched and kept (Modified).
    /// </summary>
    public class UpsertResult<T>
    {
        private UpsertResult(List<T> newItems, List<T> modifiedItems)
        {
            New = newItems;
            Modified = modifiedItems;
        }

        public List<T> New { get; }

        public List<T> Modified { get; }

        public static UpsertResult<T> Empty()
        {
            return new UpsertResult<T>(new List<T>(), new List<T>());
        }

        public static UpsertResult<T> CreateNew(IEnumerable<T> newItems)
        {
            return new UpsertResult<T>(newItems.ToList(), new List<T>());
        }

        public static UpsertResult<T> Create(IEnumerable<T> newItems, IEnumerable<T> modifiedItems)
        {
            return new UpsertResult<T>(newItems.ToList(), modifiedItems.ToList());
        }
    }
}
