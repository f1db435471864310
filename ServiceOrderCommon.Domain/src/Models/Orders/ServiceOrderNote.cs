/*
 * Holds one note on a service order: date, optional owner id with owner name, short and full
 * message, attachments text and note type, recording only a creation time.
 */
using System;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;

namespace ServiceOrderCommon.Domain.Models.Orders
{
    public class ServiceOrderNote : BaseServiceOrderCommonEntity<int>, ICreatedOnUtc
    {
        public int ServiceOrderId { get; set; }

        public DateTime Date { get; set; }

        public int? OwnerId { get; set; }
        public string Owner { get; set; }
        public string ShortMessage { get; set; }
        public string Attachments { get; set; }
        public string Message { get; set; }

        public ServiceOrderNoteType ServiceOrderNoteType { get; set; }

        public DateTime CreatedOnUtc { get; set; }
    }
}
