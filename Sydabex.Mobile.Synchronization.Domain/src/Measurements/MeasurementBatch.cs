/*
 * Groups the measurements and measurement sets recorded for one ServiceOrderItem, with the
 * standard's details held as plain text and the commencement and entry timestamps beside them.
 */
using System;
using Sydabex.Core.Entity;
using System.Collections.Generic;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Measurements
{
    public class MeasurementBatch : BaseEntity, IDataVersion, ILogDeleted, ILocallyAdded
    {
        public int? StandardId { get; set; }
        public string StandardTitle { get; set; }
        public string StandardSubtitle { get; set; }
        public string StandardGroup { get; set; }
        public MeasurementBatchType BatchType { get; set; }
        public MeasurementBatchResult BatchResult { get; set; }
        public DateTime? CommencedOn { get; set; }
        public DateTime? FirstEntryOn { get; set; }
        public DateTime? LastEntryOn { get; set; }
        public byte[] DataVersion { get; set; }
        /// <summary>
        /// CommencedById is optional and pairs with the CommencedBy employee navigation below.
        /// </summary>
        public int? CommencedById { get; set; }
        public int ServiceOrderItemId { get; set; }
        public bool IsLocallyAdded { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public DateTime CreatedOnUtc { get; set; }

        public virtual ServiceOrderItem ServiceOrderItem { get; set; }
        public virtual Employee CommencedBy { get; set; }
        /// <summary>
        /// Neither collection is initialised here, so either can be null until it is assigned or
        /// loaded; check for null before adding to it or iterating it.
        /// </summary>
        public virtual ICollection<Measurement> Measurements { get; set; }
        public virtual ICollection<MeasurementSet> MeasurementSets { get; set; }

        /// <summary>
        /// Passes the type name as a fixed string to the inherited ComposeDeletionInfo, so the text
        /// does not follow a rename of the class.
        /// </summary>
        public string GetDeleteInfo() => ComposeDeletionInfo("MeasurementBatch");
    }
}
