using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.ValueObjects;
using MeasurementCommon.Domain.Models.Tools;
using System;

namespace MeasurementCommon.Domain.Models.Measurements
{
    /// <summary>
    /// Saves the selected tool range for a Measurement Point.
    /// </summary>
    public class MeasurementPointToolRange : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, IRowVersion, ILogMetadata
    {
        /// <summary>
        /// Indicates the ID for the Measurement Point associated with this tool range.
        /// </summary>
        public int MeasurementPointId { get; set; }

        /// <summary>
        /// Indicates the object information for the Measurement Point associated with this tool range.
        /// </summary>
        public virtual MeasurementPoint MeasurementPoint { get; set; }

        /// <summary>
        /// Indicates we are looking at a primary or secondary tool tolerance.
        /// </summary>
        public MeasurementToolType MeasurementToolType { get; set; }

        /// <summary>
        /// Indicates wich Tool Range is associated to the Measurement Point
        /// </summary>
        public int ToolRangeId { get; set; }

        /// <summary>
        /// Indicates the object information wich Tool Range is associated to the Measurement Point.
        /// </summary>
        public virtual ToolRange ToolRange { get; set; }

        /// <summary>
        /// Represents the Tool Resolution of the Measurement Point.
        /// </summary>
        public decimal? ToolResolution { get; set; }

        /// <summary>
        /// Represents the Tool Range Minimum of the Measurement Point.
        /// </summary>
        public decimal? ToolRangeMin { get; set; }

        /// <summary>
        /// Represents the Tool Range Maximum of the Measurement Point.
        /// </summary>
        public decimal? ToolRangeMax { get; set; }

        /// <summary>
        /// Represents the Tool Uncertainty of the Measurement Point.
        /// </summary>
        public decimal? ToolUncertainty { get; set; }

        /// <summary>
        /// Represents the Tolerance Type for the Tool Range.
        /// </summary>
        public ToleranceType ToolToleranceType { get; set; }

        /// <summary>
        /// Represents the Tool Tolerance Mode.
        /// </summary>
        public ToleranceMode ToolToleranceMode { get; set; }

        /// <summary>
        /// Represents the Tool Tolerance value.
        /// </summary>
        public ToleranceUnit ToolToleranceUnit { get; set; }

        /// <summary>
        /// If this is a Tool with corrections applied and should use the error corrected resolution, this flag will be enabled.
        /// </summary>
        public bool UseErrorCorrection { get; set; }

        /// <summary>
        /// Indicates the type of Transformation for the Tool Range of the Measurement Point.
        /// </summary>
        public TransformationType TransformationType { get; set; }

        /// <summary>
        /// Represents the Tool Tolerance range Configured for this Point.
        /// </summary>
        public Tolerance ToolTolerance { get; set; } = Tolerance.CreateDefault();

        /// <summary>
        /// Represents the equation for the tool tolerance.
        /// </summary>
        public string ToolPrecisionFormula { get; set; }

        #region ETC

        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        public byte[] DataVersion { get; set; }

        #endregion ETC

        #region Methods

        /// <summary>
        /// Metadata pairs point and tool range ids; primary and secondary entries for the same
        /// range log identically because MeasurementToolType is not included.
        /// </summary>
        public string GetMetadata()
        {
            return $"{MeasurementPointId}|{ToolRangeId}";
        } 

        #endregion
    }
}
