/*
 * Entity describing a Tool attached to an Asset. It holds identity and text fields, service and
 * calibration dates, numeric handling values and serial-port settings. It also holds application
 * and operation modes. Related rows hang off it as collections: ranges, attributes, measurement
 * links, employee selections and service records. The integer ids sit beside references to the
 * matching ToolType, UncertaintyBudget and Asset.
 */
using System;
using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;
using Sydabex.Mobile.Synchronization.Domain.Models.Sites;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Assets
{
    public class Tool : BaseEntity
    {
        public int AssetId { get; set; }
        public int ToolTypeId { get; set; }
        public ToolRole ToolRole { get; set; }
        /// <summary>
        /// Nullable, so a Tool may have no UncertaintyBudget; the UncertaintyBudget reference below
        /// is then expected to be empty.
        /// </summary>
        public int? UncertaintyBudgetId { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Both service dates are nullable, so a Tool that was never serviced or has no next date
        /// scheduled keeps them null.
        /// </summary>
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

        /// <summary>
        /// ComPort through Handshake keep port settings as a plain string and ints. The entity does
        /// not check them against any enum or valid range.
        /// </summary>
        public string ComPort { get; set; }

        public int BaudRate { get; set; }

        public int Parity { get; set; }

        public int DataBits { get; set; }

        public int StopBits { get; set; }

        public int Handshake { get; set; }

        public ToolApplicationMode ToolApplicationMode { get; set; }

        public ToolOperationMode OperationMode { get; set; }

        /// <summary>
        /// Child collections are not created here, so they stay null until something assigns them.
        /// </summary>
        public virtual ICollection<ToolRange> ToolRanges { get; set; }
        public virtual ICollection<ToolAttribute> ToolAttributes { get; set; }
        public virtual ICollection<MeasurementTool> MeasurementTools { get; set; }
        public virtual ICollection<EmployeeToolSelection> EmployeeToolSelections { get; set; }
        public virtual ICollection<ToolServiceRecord> ToolServiceRecords { get; set; }

        /// <summary>
        /// Each reference pairs with an id above: ToolTypeId, UncertaintyBudgetId and AssetId.
        /// </summary>
        public virtual ToolType ToolType { get; set; }
        public virtual UncertaintyBudget UncertaintyBudget { get; set; }
        public virtual Asset Asset { get; set; }
    }
}
