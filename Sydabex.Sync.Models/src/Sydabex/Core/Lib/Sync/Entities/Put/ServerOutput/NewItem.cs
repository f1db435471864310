/*
 * Pairs a server id with an original id and the operation type applied.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Sync.Entities.Put.ServerOutput
{
    public class NewItem
    {
        public int ServerId { get; set; }
        public int OriginalId { get; set; }
        public OperationType OperationType { get; set; }
    }
}
