/*
 * Stores one named, typed checklist field value for a service order item task, together with its
 * template text.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;
using System;

namespace ServiceOrderCommon.Domain.Models.Orders
{
    public class ServiceOrderItemField : BaseServiceOrderCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata, IRowVersion
    {
        public string Name { get; set; }

        public ChecklistFieldType Type { get; set; }

        public string Value { get; set; }

        public string Template { get; set; }

        public int ServiceOrderItemTaskId { get; set; }

        public virtual ServiceOrderItemTask ServiceOrderItemTask { get; set; }

        public DateTime UpdatedOnUtc { get; set; }

        public DateTime CreatedOnUtc { get; set; }

        public byte[] DataVersion { get; set; }

        public string GetMetadata()
        {
            // Joins name and task id, e.g. Voltage|18; a null Name gives |18.
            return $"{Name}|{ServiceOrderItemTaskId}";
        }
    }
}
