/*
 * A company's named group of standards, carrying creation and update timestamps.
 */
namespace MeasurementCommon.Domain.Models.Standards
{
    using global::MeasurementCommon.Domain.Models.Companies;
    using Sydabex.Core.Entities;
    using System;

    public class StandardGroup : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata
    {
        public int CompanyId { get; set; }

        public virtual Company Company { get; set; }
        public string GroupName { get; set; }

        public DateTime CreatedOnUtc { get; set; }

        public DateTime UpdatedOnUtc { get; set; }

        /// <summary>
        /// Joins the name and the company id with a pipe: GroupName "Torque" with CompanyId 7 gives
        /// "Torque|7", and a null name gives "|7".
        /// </summary>
        public string GetMetadata()
        {
            return string.Format("{0}|{1}", this.GroupName, this.CompanyId);
        }
    }
}
