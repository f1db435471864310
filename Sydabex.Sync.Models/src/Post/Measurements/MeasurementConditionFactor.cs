/*
 * Describes one environment factor of a measurement condition: its enum id, name, value and unit,
 * a valid unit and range, observed min, max and fluctuation, and whether the factor is calculated.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Post.Measurements
{
    public sealed class MeasurementConditionFactor : PostBase, IVersionable, Core.Entities.IUpdatedOnUtc
    {
        /// <summary>
        /// FactorId is typed as the EnvironmentFactors enum rather than a plain int.
        /// </summary>
        public EnvironmentFactors FactorId              { get; set; }
        public string             FactorName            { get; set; }
        public decimal?           FactorValue           { get; set; }
        public string             FactorUom             { get; set; }
        public string             ValidUom              { get; set; }
        /// <summary>
        /// ValidRangeMin and ValidRangeMax and the observed Min and Max are separate nullable
        /// decimals; nothing here checks that FactorValue falls inside either range.
        /// </summary>
        public decimal?           ValidRangeMin         { get; set; }
        public decimal?           ValidRangeMax         { get; set; }
        public decimal?           Min                   { get; set; }
        public decimal?           Max                   { get; set; }
        public decimal?           Fluctuation           { get; set; }
        public bool               IsCalculated          { get; set; }

        /*state*/
        public DateTime?          LastModifiedOnUtc     { get; set; }

        /*navigational*/
        public int                MeasurementConditionId{ get; set; }

        /*general*/
        public byte[]             DataVersion           { get; set; }
        public DateTime           UpdatedOnUtc          { get; set; }
    }
}
