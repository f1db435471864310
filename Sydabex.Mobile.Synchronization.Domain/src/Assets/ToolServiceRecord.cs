/*
 * Entity joining a Tool to an AssetServiceRecord, with created and updated UTC timestamps.
 */
using System;
using Sydabex.Core.Entity;
using Sydabex.Core.Entities;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Assets
{
    public class ToolServiceRecord : BaseEntity, IUpdatedOnUtc, ICreatedOnUtc
    {
        /// <summary>
        /// Both ids are nullable, so a row may point at one side only, or neither.
        /// </summary>
        public int? ToolId { get; set; }
        public int? AssetServiceRecordId { get; set; }


        public virtual Tool Tool { get; set; }

        public virtual AssetServiceRecord AssetServiceRecord { get; set; }

        public DateTime UpdatedOnUtc { get; set; }
        public DateTime CreatedOnUtc { get; set; }
    }
}
