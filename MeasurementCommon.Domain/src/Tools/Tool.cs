/*
 * Describes a concrete measuring tool: an asset of a given tool type, with a role, service dates,
 * the calibrating party and a certificate number, a multiplier, a precision and a channel count.
 * It also holds serial-port settings, a stop token, an input regex and a flag that blocks manual
 * data entry. It may link to an uncertainty budget, and it owns its ranges.
 */
namespace MeasurementCommon.Domain.Models.Tools
{
    using global::MeasurementCommon.Domain.Models.Assets;
    using global::MeasurementCommon.Domain.Models.Uncertainties;
    using Sydabex.Core.Entities;
    using Sydabex.Core.Lib.Enums;
    using System;
    using System.Collections.Generic;

    public class Tool : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata
    {
        public int AssetId { get; set; }
        public int ToolTypeId { get; set; }
        public ToolRole ToolRole { get; set; }
        public int? UncertaintyBudgetId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime? LastServiceDate { get; set; }
        public DateTime? NextServiceDate { get; set; }
        public string CalibratedBy { get; set; }
        public string CertificateNumber { get; set; }
        public decimal Multiplier { get; set; }
        public int Precision { get; set; }
        public int ChannelCount { get; set; }
        public string StopToken { get; set; }
        public string InputRegex { get; set; }
        public bool IsPreventManualDataEntry { get; set; }
        public string ComPort { get; set; }
        public int BaudRate { get; set; }
        /// <summary>
        /// Parity, StopBits and Handshake are stored as plain ints, not as typed enums.
        /// </summary>
        public int Parity { get; set; }
        public int DataBits { get; set; }
        public int StopBits { get; set; }
        public int Handshake { get; set; }
        public ToolOperationMode OperationMode { get; set; }
        public ToolApplicationMode ToolApplicationMode { get; set; }

        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        public virtual ToolType ToolType { get; set; }
        public virtual Asset Asset { get; set; }
        public virtual UncertaintyBudget UncertaintyBudget { get; set; }
        public virtual ICollection<ToolRange> ToolRanges { get; set; }

        /// <summary>
        /// Name and asset id joined by a pipe: Name "Gauge A" with AssetId 42 gives "Gauge A|42".
        /// </summary>
        public string GetMetadata() => string.Format("{0}|{1}", this.Name, this.AssetId);
    }
}
