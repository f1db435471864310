/*
 * A standard within a standard group, with a title, a subtitle, flags, and a record of who last
 * updated it and when. It owns its specifications and asset links through navigation collections.
 */
namespace MeasurementCommon.Domain.Models.Standards
{
    using System;
    using System.Collections.Generic;

    public class Standard : BaseMeasurementCommonEntity<int>
    {
        public string StandardTitle { get; set; }
        public int StandardGroupId { get; set; }
        public string StandardSubtitle { get; set; }
        public bool AssetRelated { get; set; }
        public bool ApplyForce { get; set; }
        public bool ApplyFit { get; set; }
        public int? UpdatedById { get; set; }
        public string UpdatedBy { get; set; }
        /// <summary>
        /// UpdatedOn is a nullable DateTime without a Utc suffix, and this class implements neither
        /// timestamp interface.
        /// </summary>
        public DateTime? UpdatedOn { get; set; }

        /// <summary>
        /// A raw byte array; EmployeeToolSelection uses a property with the same name to satisfy
        /// IRowVersion.
        /// </summary>
        public byte[] DataVersion { get; set; }

        public virtual StandardGroup StandardGroup { get; set; }
        public virtual ICollection<Specification> Specifications { get; set; }
        public virtual ICollection<AssetStandard> AssetStandards { get; set; }
    }
}
