/*
 * Stores one string attribute value for a tool range, with created and updated timestamps as
 * non-nullable DateTime.
 */
using System;

namespace Sydabex.Sync.Models.Responses.Sites
{
    public sealed class ToolRangeAttributeResponse : BaseResponse
    {
        public int      ToolRangeId { get; set; }

        public int      AttributeId { get; set; }

        public string   Value { get; set; }

        public DateTime UpdatedOnUtc { get; set; }

        public DateTime CreatedOnUtc { get; set; }
    }
}
