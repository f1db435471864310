/*
 * Query result shape with a single integer Id column, for queries that select only ids.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views
{
    public class SelectIdsView : IQueryView
    {
        public int Id { get; set; }
    }
}
