/*
 * Records the environmental conditions for one ServiceOrderItem as a set of
 * MeasurementConditionFactor rows, and each Measurement taken under those conditions links back to
 * it.
 */
using System;
using Sydabex.Core.Entity;
using System.Collections.Generic;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Measurements
{
    public class MeasurementCondition : BaseEntity, IDataVersion, ILocallyAdded
    {
        public int ServiceOrderItemId { get; set; }
        public bool IsSandbox { get; set; }
        /// <summary>
        /// LastModifiedOnUtc may be null, while UpdatedOnUtc always holds a value and reads
        /// DateTime.MinValue if it is never set.
        /// </summary>
        public DateTime? LastModifiedOnUtc { get; set; }
        public byte[] DataVersion { get; set; }
        public bool IsLocallyAdded { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        public virtual ICollection<Measurement> Measurements { get; set; }
        public virtual ICollection<MeasurementConditionFactor> MeasurementConditionFactors { get; set; }
        public virtual Orders.ServiceOrderItem ServiceOrderItem { get; set; }
    }
}
