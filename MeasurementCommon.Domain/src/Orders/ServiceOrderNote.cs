using System;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Domain.Models.Orders
{
    /// <summary>
    /// Note attached to a service order. Date is the note's own date, separate from the UTC insert
    /// time.
    /// </summary>
    public class ServiceOrderNote : BaseMeasurementCommonEntity<int>, ICreatedOnUtc
    {
        public int ServiceOrderId { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// OwnerId may be null; Owner holds the display name as text.
        /// </summary>
        public int? OwnerId { get; set; }
        public string Owner { get; set; }

        /// <summary>
        /// The summary of the message which will be retrieved as a list of notes
        /// </summary>
        public string ShortMessage { get; set; }

        /// <summary>
        /// The actual message contained in this note
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// A list all the attachments relating to this service order note.
        ///
        /// If more than one, then they are separated with a comma.
        /// </summary>
        public string Attachments { get; set; }

        /// <summary>
        /// Type of note, used to tell kinds of note apart when they are listed.
        /// </summary>
        public ServiceOrderNoteType ServiceOrderNoteType { get; set; }
        public DateTime CreatedOnUtc { get; set; }
    }
}
