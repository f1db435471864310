/*
 * Tool entity tied to one asset and one tool type, holding service dates, calibration details,
 * reading settings and serial port settings, with collections for attributes, ranges, measurement
 * links and service records.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Measurements;
using Sydabex.Entities.Sites;
using System;
using System.Collections.Generic;

namespace Sydabex.Entities.Assets
{
    public class Tool : BaseEntity
    {
        public int AssetId { get; set; }
        public int ToolTypeId { get; set; }
        public ToolRole ToolRole { get; set; }
        /// <summary>
        /// Optional, so a tool may have no uncertainty budget.
        /// </summary>
        public int? UncertaintyBudgetId { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime? LastServiceDate { get; set; }
        public DateTime? NextServiceDate { get; set; }
        public string CalibratedBy { get; set; }
        public string CertificateNumber { get; set; }
        /// <summary>
        /// Multiplier and Precision are stored values only; nothing in this class applies them.
        /// </summary>
        public decimal Multiplier { get; set; }
        public int Precision { get; set; }
        public int ChannelCount { get; set; }
        /// <summary>
        /// StopToken and InputRegex are kept as plain strings; this class neither parses nor
        /// validates them.
        /// </summary>
        public string StopToken { get; set; }
        public string InputRegex { get; set; }
        public bool IsPreventManualDataEntry { get; set; }
        /// <summary>
        /// ComPort through Handshake hold serial port settings; Parity, StopBits and Handshake are
        /// plain ints, so their meaning depends on how callers map them.
        /// </summary>
        public string ComPort { get; set; }
        public int BaudRate { get; set; }
        public int Parity { get; set; }
        public int DataBits { get; set; }
        public int StopBits { get; set; }
        public int Handshake { get; set; }
        public ToolOperationMode OperationMode { get; set; }
        public ToolApplicationMode ToolApplicationMode { get; set; }

        public virtual Asset Asset { get; set; }
        public virtual ToolType ToolType { get; set; }
        public virtual UncertaintyBudget UncertaintyBudget { get; set; }
        public virtual ICollection<ToolAttribute> ToolAttributes { get; set; }
        public virtual ICollection<ToolRange> ToolRanges { get; set; }
        public virtual ICollection<MeasurementTool> MeasurementTools { get; set; }
        public virtual ICollection<ToolServiceRecord> ToolServiceRecords { get; set; } 
    }
}
