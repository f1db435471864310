/*
 * Query row holding a single assigned count.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Tools
{
    public class AssignedCountView: IQueryView
    {
        public int AssignedCount { get; set; }
    }
}
