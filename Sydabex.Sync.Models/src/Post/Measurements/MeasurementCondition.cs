/*
 * Minimal record linking a measurement condition to its order item, with a sandbox flag, an
 * optional last-modified UTC time, a version array and an update time.
 */
using System;

namespace Sydabex.Sync.Models.Post.Measurements
{
    public sealed class MeasurementCondition : PostBase, IVersionable, Core.Entities.IUpdatedOnUtc
    {
        /*navigational*/
        public int       ServiceOrderItemId { get; set; }

        /*state*/
        public bool      IsSandbox          { get; set; }
        public DateTime? LastModifiedOnUtc  { get; set; }
        
        /*general*/
        public byte[]    DataVersion        { get; set; }
        public DateTime  UpdatedOnUtc       { get; set; }
    }
}
