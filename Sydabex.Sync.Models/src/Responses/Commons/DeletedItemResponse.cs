/*
 * Names a deleted item by its id and a DeletedItemLookup table value.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Commons
{
    public sealed class DeletedItemResponse : BaseResponse
    {
        public int ItemId { get; set; }


        public DeletedItemLookup TableId { get; set; }
    }
}
