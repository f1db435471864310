using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Shared.Communications.Events
{
    /// <summary>
    /// One deleted row: its table (lookup), id and the company that deleted it.
    /// </summary>
    public class DeletedItemEventItem
    {
        public int CompanyId { get; set; }
        public DeletedItemLookup Lookup { get; set; }
        public int ItemId { get; set; }

        public static DeletedItemEventItem Create(int companyId, DeletedItemLookup lookup, int itemId)
        {
            return new DeletedItemEventItem
            {
                CompanyId = companyId,
                Lookup = lookup,
                ItemId = itemId
            };
        }
    }
}
