using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Entities.Sites
{
    /// <summary>
    /// Represents an uncertainty value in the system with its applicable ranges and conditions.
    /// This entity stores the actual uncertainty values for components that can vary based on measurement ranges.
    /// </summary>
    public class UncertaintyValue : BaseEntity
    {
        /// <summary>
        /// Gets or sets the unique identifier for the uncertainty component this value belongs to.
        /// </summary>
        public int? UncertaintyComponentId { get; set; }

        /// <summary>
        /// Gets or sets the minimum value of the range for this uncertainty value.
        /// </summary>
        public double? RangeMin { get; set; }

        /// <summary>
        /// Gets or sets the maximum value of the range for this uncertainty value.
        /// </summary>
        public double? RangeMax { get; set; }

        /// <summary>
        /// Gets or sets the gain value for converting uncertainty to standard deviation.
        /// </summary>
        public double? Gain { get; set; }

        /// <summary>
        /// Gets or sets the offset value for converting uncertainty to standard deviation.
        /// </summary>
        public double? Offset { get; set; }

        /// <summary>
        /// Gets or sets the uncertainty value (absolute value).
        /// </summary>
        public double? Value { get; set; }

        /// <summary>
        /// Gets or sets the parameter name for X (secondary parameter).
        /// </summary>
        /// <remarks>
        /// When uncertainty varies based on measured value, this stores the parameter name.
        /// Maps to UNCERTAINTY_VALUE.PARAMETER_X_NAME in legacy system.
        /// </remarks>
        public string ParameterName { get; set; }

        /// <summary>
        /// Gets or sets whether the range is given in absolute or relative values.
        /// </summary>
        public UncertaintyValueRange ValueRange { get; set; }

        /// <summary>
        /// Gets or sets the influence quantity type.
        /// </summary>
        /// <remarks>
        /// Determines if influence quantities are None, AutoRange, or a List.
        /// When None, INFLUENCE_MIN/INFLUENCE_MAX will be null.
        /// Maps to UNCERTAINTY_VALUE.INFLUENCE_QUANTITY_TYPE in legacy system.
        /// </remarks>
        public InfluenceType? InfluenceType { get; set; }

        /// <summary>
        /// Gets or sets the influence units ID.
        /// </summary>
        /// <remarks>
        /// References the PARAMETER entity which defines the units for influence values.
        /// Maps to UNCERTAINTY_VALUE.INFLUENCE_UNITS_ID in legacy system.
        /// </remarks>
        public int? InfluenceUnitsId { get; set; }

        /// <summary>
        /// Gets or sets the minimum influence value.
        /// </summary>
        /// <remarks>
        /// Minimum value of the auto-range for influence quantities.
        /// Null when influence source is None.
        /// </remarks>
        public double? InfluenceMin { get; set; }

        /// <summary>
        /// Gets or sets the maximum influence value.
        /// </summary>
        /// <remarks>
        /// Maximum value of the auto-range for influence quantities.
        /// Null when influence source is None.
        /// </remarks>
        public double? InfluenceMax { get; set; }

        /// <summary>
        /// Gets or sets the currently selected influence type name.
        /// </summary>
        public string InfluenceTypeName { get; set; }

        /// <summary>
        /// Gets or sets the units ID for this uncertainty value.
        /// </summary>
        /// <remarks>
        /// Maps to UNCERTAINTY_VALUE.UNITS_ID in legacy system.
        /// </remarks>
        public int? UnitsId { get; set; }

        // Navigation properties

        /// <summary>
        /// Gets or sets the uncertainty component this value belongs to.
        /// </summary>
        public virtual UncertaintyComponent UncertaintyComponent { get; set; }

        /// <summary>
        /// Sets the parameter name based on uncertainty settings and parameter source.
        /// </summary>
        public void SetParameterName(bool uncertaintyBasedOnParameter, string parameterName, ParameterSource? parameterSource, bool useParameterFromPoint, string parameterPointName)
        {
            // When the uncertainty is not based on a parameter, ParameterName stays as it was and
            // is not cleared.
            if (!uncertaintyBasedOnParameter)
            {
                return;
            }

            // Any source other than FromPoint, including a null source, stores the plain parameter
            // name.
            if (parameterSource != ParameterSource.FromPoint)
            {
                ParameterName = parameterName;
                return;
            }

            // A point-sourced name is joined with a colon, so point "P1" and parameter "Volts"
            // give "P1:Volts".
            ParameterName = useParameterFromPoint
                ? parameterPointName + ":" + parameterName
                : parameterName;
        }

        /// <summary>
        /// Sets the value range based on measured value type.
        /// </summary>
        public void SetValueRange(bool uncertaintyVaryOnMeasuredValue, MeasuredValueType measuredValueType)
        {
            // Only values that vary on the measured value can be relative; all other values fall
            // back to absolute ranges.
            if (uncertaintyVaryOnMeasuredValue)
            {
                ValueRange = measuredValueType == MeasuredValueType.Absolute ? UncertaintyValueRange.InAbsoluteValues : UncertaintyValueRange.InRelativeValues;
                return;
            }

            // Values that do not vary on the measured value always use absolute ranges, whatever
            // the measured value type.
            ValueRange = UncertaintyValueRange.InAbsoluteValues;
        }
    }
}
