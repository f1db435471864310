/*
 * Stores one note on a service order: its date, an optional owner id plus owner text, a short and
 * a full message, the note type and a non-nullable UTC creation time.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Put.Orders
{
    public sealed class ServiceOrderNote : PutBase
    {
        public int ServiceOrderId { get; set; }
        public DateTime Date { get; set; }
        public int? OwnerId { get; set; }
        public string Owner { get; set; }
        public string ShortMessage { get; set; }
        public string Message { get; set; }
        public ServiceOrderNoteType ServiceOrderNoteType { get; set; }
        public DateTime CreatedOnUtc { get; set; }
    }
}
