/*
 * Holds a company's named conversion rule: an expression string plus rounding settings, which are
 * a type, a method, a parameter string and an optional shift, with creation and update timestamps.
 */
namespace MeasurementCommon.Domain.Models.ServiceCapabilities
{
    using Sydabex.Core.Entities;
    using Sydabex.Core.Lib.Enums;
    using System;

    public class ConversionRule : BaseMeasurementCommonEntity<int>, ICreatedOnUtc, IUpdatedOnUtc
    {
        public int CompanyId { get; set; }
        public string RuleName { get; set; }
        public string RuleExpression { get; set; }
        public RoundingType RoundingType { get; set; }
        public RoundingMethod RoundingMethod { get; set; }
        public string RoundingParameter { get; set; }
        /// <summary>
        /// Nullable, so a rule can carry no shift at all.
        /// </summary>
        public int? RoundingShift { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
    }
}
