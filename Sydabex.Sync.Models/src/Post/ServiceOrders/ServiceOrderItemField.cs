/*
 * Holds one named checklist field of an order item task, with its type, text value and template;
 * unlike most of its sibling post models, this class is not sealed.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Post.ServiceOrders
{
    public class ServiceOrderItemField : PostBase, IVersionable, Core.Entities.IUpdatedOnUtc
    {
        public string         Name                     { get; set; }
        public ChecklistFieldType Type                 { get; set; }
        public string         Value                    { get; set; }
        public string         Template                 { get; set; }
        public int            ServiceOrderItemTaskId   { get; set; }
        public byte[]         DataVersion              { get; set; }
        public DateTime       UpdatedOnUtc             { get; set; }
    }
}
