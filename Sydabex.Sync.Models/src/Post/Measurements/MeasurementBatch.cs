/*
 * Holds a measurement batch's standard details, type and result, its commencement and entry
 * timestamps and the order item it belongs to, with a version array and a UTC update time.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Post.Measurements
{
    public sealed class MeasurementBatch : PostBase, IVersionable, Core.Entities.IUpdatedOnUtc
    {
        /// <summary>
        /// StandardId is nullable, and StandardTitle, StandardSubtitle and StandardGroup are free
        /// text stored beside it rather than looked up from it.
        /// </summary>
        public int?                    StandardId                { get; set; }
        public string                  StandardTitle             { get; set; }
        public string                  StandardSubtitle          { get; set; }
        public string                  StandardGroup             { get; set; }
        public MeasurementBatchType    BatchType                 { get; set; }
        public MeasurementBatchResult  BatchResult               { get; set; }

        /*state*/
        public byte[]                  DataVersion               { get; set; }
        public DateTime?               CommencedOn               { get; set; }
        public int?                    CommencedById             { get; set; }

        /*navigational*/
        public int                     ServiceOrderItemId        { get; set; }

        /*general*/
        public DateTime                UpdatedOnUtc              { get; set; }
        /// <summary>
        /// FirstEntryOn and LastEntryOn are independent nullable timestamps; nothing here checks
        /// their order.
        /// </summary>
        public DateTime?               FirstEntryOn              { get; set; }
        public DateTime?               LastEntryOn               { get; set; }
    }
}
