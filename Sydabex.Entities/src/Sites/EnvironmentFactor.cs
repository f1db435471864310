using System;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Entities.Commons;

namespace Sydabex.Entities.Sites
{
    /// <summary>
    /// Represents an environmental factor monitored at an environment or station level.
    /// </summary>
    /// <remarks>
    /// Based on analysis of legacy ENV_FACTOR table:
    /// - ENV_UID + LOCATION_UID + STATION_UID form composite primary key
    /// - STATION_UID is nullable: null = room-level factor, set = station-level factor
    /// - FACTOR_UID references FACTOR_TYPE for classification (Temperature, Humidity, etc.)
    /// - TOOL_UID and CALIBRATION_DUE_DATE track associated measurement equipment availability
    /// - VALID_UOM references PARAMETER_UID indicating allowed units of measure
    /// - VALID_RANGE_MIN/MAX and WARNING_RANGE define compliance limits
    /// </remarks>
    public class EnvironmentFactor : BaseEntity
    {
        /// <summary>
        /// Gets or sets the environment (room/area) this factor belongs to.
        /// </summary>
        /// <remarks>
        /// Part of the legacy composite key. References the Environment entity.
        /// </remarks>
        public int EnvironmentId { get; set; }

        /// <summary>
        /// Gets or sets the station this factor is attached to.
        /// </summary>
        /// <remarks>
        /// Part of the legacy composite key. Nullable - when null, this is a room-level factor.
        /// When set, this is a station-level factor specific to that workstation.
        /// Matches legacy pattern where STATION_UID is nullable.
        /// </remarks>
        public int? StationId { get; set; }

        /// <summary>
        /// Gets or sets the factor type (Temperature, Humidity, Pressure, etc.).
        /// </summary>
        /// <remarks>
        /// Value of the EnvironmentFactors enum.
        /// Maps to FACTOR_TYPE.FACTOR_NAME in legacy system.
        /// </remarks>
        public EnvironmentFactors FactorId { get; set; }

        /// <summary>
        /// Gets or sets the factor name, derived from the EnvironmentFactors enum or DB.
        /// </summary>
        public string FactorName { get; set; }

        /// <summary>
        /// Gets or sets the current measured value of this environmental factor.
        /// </summary>
        /// <remarks>
        /// Actual monitored reading (e.g., 20.5 °C, 45% RH).
        /// </remarks>
        public decimal? FactorValue { get; set; }

        /// <summary>
        /// Gets or sets the unit of measure for the factor value.
        /// </summary>
        /// <remarks>
        /// Free-text UoM matching current legacy implementation
        /// where U_FACTOR_UOM is a string set from existing factors.
        /// </remarks>
        public string FactorUom { get; set; }

        /// <summary>
        /// Gets or sets the valid (allowed) unit of measure for this factor.
        /// </summary>
        /// <remarks>
        /// Free-text matching legacy VALID_UOM which references PARAMETER_UID.
        /// Performance Checks validation uses this to semantically compare
        /// against the tool's workstation requirement UoM.
        /// </remarks>
        public string ValidUom { get; set; }

        /// <summary>
        /// Gets or sets the minimum valid range value for compliance.
        /// </summary>
        /// <remarks>
        /// Lower bound for FACTOR_VALUE. Values below this trigger compliance failure.
        /// A value exactly at the boundary is acceptable (hardcoded < comparison).
        /// </remarks>
        public decimal? ValidRangeMin { get; set; }

        /// <summary>
        /// Gets or sets the maximum valid range value for compliance.
        /// </summary>
        /// <remarks>
        /// Upper bound for FACTOR_VALUE. Values above this trigger compliance failure.
        /// A value exactly at the boundary is acceptable (hardcoded > comparison).
        /// </remarks>
        public decimal? ValidRangeMax { get; set; }

        /// <summary>
        /// Gets or sets the name of the measurement tool used to monitor this factor.
        /// </summary>
        /// <remarks>
        /// Denormalized from TOOL.NAME based on TOOL_UID in legacy system.
        /// Display-only in current implementation.
        /// </remarks>
        public string ToolName { get; set; }

        /// <summary>
        /// Gets or sets the serial number of the measurement tool.
        /// </summary>
        /// <remarks>
        /// Denormalized from TOOL.SERIAL_NUMBER based on TOOL_UID in legacy system.
        /// </remarks>
        public string ToolSerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the asset tag of the measurement tool.
        /// </summary>
        /// <remarks>
        /// Denormalized from TOOL.ASSET_TAG based on TOOL_UID in legacy system.
        /// Display-only - not used as a tool selection filter.
        /// </remarks>
        public string ToolTag { get; set; }

        /// <summary>
        /// Gets or sets the environment tool type for tool selection.
        /// </summary>
        public int? ToolTypeId { get; set; }

        /// <summary>
        /// Gets or sets the calibration due date of the measurement tool.
        /// </summary>
        /// <remarks>
        /// Denormalized from TOOL.DUE_DATE based on TOOL_UID in legacy system.
        /// Used to flag non-compliance when the tool is overdue for calibration.
        /// </remarks>
        public DateTime? ToolCalibrationDue { get; set; }

        /// <summary>
        /// Gets or sets whether this is a manually-entered or calculated factor.
        /// </summary>
        /// <remarks>
        /// When true, the UI disables user editing of FactorValue.
        /// Matches legacy GIsCalculated property usage in the monitoring grid.
        /// </remarks>
        public bool IsCalculated { get; set; }

        /// <summary>
        /// Gets or sets the last update timestamp for tool reading recency tracking.
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }

        /// <summary>
        /// Gets or sets the number of days the tool's last reading remains valid before expiring.
        /// </summary>
        public int? ExpirationDays { get; set; }

        /// <summary>
        /// Gets or sets the number of hours the tool's last reading remains valid before expiring.
        /// </summary>
        public int? ExpirationHours { get; set; }

        /// <summary>
        /// Gets or sets the number of minutes the tool's last reading remains valid before expiring.
        /// </summary>
        public int? ExpirationMinutes { get; set; }

        /// <summary>
        /// Gets or sets the lower bound of the warning range (wide band monitoring).
        /// </summary>
        /// <remarks>
        /// When a factor is outside the Valid Range but within this Warning Range,
        /// the reading is flagged as a warning but NOT as out-of-tolerance.
        /// Only a value outside BOTH the Valid Range AND the Warning Range
        /// triggers the Out of Tolerance flag.
        /// </remarks>
        public decimal? WarningRangeMin { get; set; }

        /// <summary>
        /// Gets or sets the upper bound of the warning range (wide band monitoring).
        /// </summary>
        public decimal? WarningRangeMax { get; set; }

        /// <summary>
        /// Gets or sets the environment that this factor belongs to.
        /// </summary>
        public virtual Environment Environment { get; set; }

        /// <summary>
        /// Gets or sets the optional station context for station-level factors.
        /// </summary>
        public virtual Station Station { get; set; }

        /// <summary>
        /// Gets or sets the tool environment type navigation property.
        /// </summary>
        public virtual Sydabex.Entities.Commons.ToolType ToolType { get; set; }
    }
}
