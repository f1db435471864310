/*
 * Identifies a schedule segment by id and name for query results.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Schedules
{
    public class NextServiceTaskView : IQueryView
    {
        public int SegmentId { get; set; }

        public string SegmentName { get; set; }
    }
}
