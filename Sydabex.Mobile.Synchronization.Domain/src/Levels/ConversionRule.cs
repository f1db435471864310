using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
    /// <summary>
    /// Named conversion rule that ServiceMeasurement refers to by id; MeasurementSet copies its
    /// fields into each per-value group.
    /// </summary>
    public class ConversionRule : BaseEntity
    {
        #region Model Properties
        /// <summary>
        /// Name of the conversion rule.
        /// </summary>
        public string RuleName { get; set; }
        /// <summary>
        /// A series of mathematical relations to convert measurement point readings from one unit of meassure to another.
        /// </summary>
        public string RuleExpression { get; set; }
        /// <summary>
        /// Specification to use for the rounding method.
        /// </summary>
        public RoundingType RoundingType { get; set; }
        /// <summary>
        /// Rounding method to use.
        /// </summary>
        public RoundingMethod RoundingMethod { get; set; }
        /// <summary>
        /// Parameter to use for the rounding method, if needed.
        /// </summary>
        public string RoundingParameter { get; set; }
        /// <summary>
        /// Whether the rounding method should operate on an automatic index
        /// </summary>
        public int? RoundingShift { get; set; }
        #endregion
    }
}
