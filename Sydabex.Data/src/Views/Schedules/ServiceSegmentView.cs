/*
 * Minimal query row holding only a segment id and its name.
 */
using Sydabex.Database.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Sydabex.Data.Views.Schedules
{
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public class ServiceSegmentView : IQueryView
    {
        public int SegmentId { get; set; }

        public string SegmentName { get; set; }
    }
}
