/*
 * Entity for an Sop record. It holds code, title, details, revision data, author, review and
 * approver notes, status, effective date, attachment name and the id of its SopType.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Assets
{
    public class Sop : BaseEntity
    {
        public string Code { get; set; }
        public string Title { get; set; }
        public string Details { get; set; }
        public string Revision { get; set; }
        public string RevisionNotes { get; set; }
        public string Author { get; set; }
        public int RevisionCount { get; set; }
        public SopStatus Status { get; set; }
        public string ReviewerNotes { get; set; }
        public string ApproverNotes { get; set; }
        /// <summary>
        /// Nullable, so an Sop may have no base Sop. It stores only an id, not a loaded reference.
        /// </summary>
        public int? BaseSopId { get; set; }
        public DateTime EffectiveDate { get; set; }
        public string AttachmentName { get; set; }
        public int SopTypeId { get; set; }
    }
}
