/*
 * Minimal query row holding only a service schedule id and its name.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Sydabex.Data.Views.Schedules
{
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public class ServiceScheduleView : IQueryView
    {
        public int ServiceScheduleId { get; set; }

        public string ScheduleName { get; set; }
    }
}
