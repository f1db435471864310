/*
 * Returns one Sop revision: its code, title, details, revision text and count, author and status.
 * It also carries reviewer and approver notes, the effective date, an attachment name and its type
 * id.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Assets
{
    public sealed class SopResponse : BaseResponse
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
        /// BaseSopId is nullable, so a Sop may have no base Sop.
        /// </summary>
        public int? BaseSopId { get; set; }
        public DateTime EffectiveDate { get; set; }
        public string AttachmentName { get; set; }
        public int SopTypeId { get; set; }
    }
}
