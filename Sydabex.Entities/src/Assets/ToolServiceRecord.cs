/*
 * Links a tool to an asset service record with creation and update times; both ids are nullable,
 * so either side may be unset.
 */
using System;
using Sydabex.Core.Entities;
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Assets
{
    public class ToolServiceRecord : BaseEntity, IUpdatedOnUtc, ICreatedOnUtc
    {
        public int? ToolId { get; set; }
        public int? AssetServiceRecordId { get; set; }
        public virtual Tool Tool { get; set; }
        public virtual AssetServiceRecord AssetServiceRecord { get; set; }

        public DateTime UpdatedOnUtc { get; set; }
        public DateTime CreatedOnUtc { get; set; }
    }
}
