/*
 * Gathers an item's checklist state: comments and notes, work status with an optional custom
 * label, who checked it and when, document reference and limitation and pass/fail flags.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Orders.Items
{
    public sealed class FulfilmentChecklistView : IQueryView
    {
        public int? ServiceGroupId { get; set; }

        public string PrivateComments { get; set; }

        public string ServiceComments { get; set; }

        public string ClientNotes { get; set; }

        public string CustomWorkStatus { get; set; }

        public WorkStatus WorkStatus { get; set; }

        public int? CheckedById { get; set; }

        /// <summary>
        /// Written as System.DateTime because this file has no using System directive.
        /// </summary>
        public System.DateTime? CheckedOn { get; set; }

        public string CheckedByName { get; set; }

        public bool IsLimited { get; set; }

        public string DocumentNumber { get; set; }

        public string DocumentSection { get; set; }

        public int? ScheduleSegmentServiceLevelId { get; set; }

        public bool ChecklistPassFail { get; set; }
    }
}
