/*
 * Entity for a procedure document with code, title, revision details, status, notes and effective
 * date, typed by SopType and linked to asset pools and to other Sops.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using System;
using System.Collections.Generic;

namespace Sydabex.Entities.Assets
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
        /// Nullable, so a Sop may have no base; when set, BaseSop navigates to that Sop, and
        /// SubSops is a separate collection of Sops.
        /// </summary>
        public int? BaseSopId { get; set; }
        public DateTime EffectiveDate { get; set; }
        public string AttachmentName { get; set; }
        public int SopTypeId { get; set; }

        public virtual Sop BaseSop { get; set; }
        public virtual SopType SopType { get; set; }
        public virtual ICollection<AssetPool> AssetPools { get; set; }
        public virtual ICollection<Sop> SubSops { get; set; }
    }
}
