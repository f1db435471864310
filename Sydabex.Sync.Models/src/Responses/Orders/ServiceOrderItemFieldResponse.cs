/*
 * Holds one named, typed field of a service order item task, with its value and template as
 * strings and a byte-array version.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Sync.Models.Responses.Orders
{
    public sealed class ServiceOrderItemFieldResponse : BaseResponse
    {
        public string               Name { get; set; }

        public ChecklistFieldType   Type { get; set; }
        
        public string               Value { get; set; }

        public string               Template { get; set; }

        public int                  ServiceOrderItemTaskId { get; set; }
        
        public byte[]               DataVersion { get; set; }

    }
}
