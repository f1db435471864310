/*
 * Describes a tool tied to an asset and tool type: role, optional uncertainty budget, name,
 * service dates and certificate, a multiplier and precision, channel count, input parsing strings,
 * serial port settings and two mode enums. All values are plain properties with no checks.
 */
using Sydabex.Core.Lib.Enums;
using System;
using System.ComponentModel;

namespace Sydabex.Sync.Models.Responses.Sites
{
    public sealed class ToolResponse : BaseResponse
    {
        public int                  AssetId { get; set; }

        public int                  ToolTypeId { get; set; }

        public ToolRole             ToolRole { get; set; }
        
        public int?                 UncertaintyBudgetId { get; set; }

        public string               Name { get; set; }
        
        public string               Description { get; set; }

        public DateTime?            LastServiceDate { get; set; }

        public DateTime?            NextServiceDate { get; set; }

        public string               CalibratedBy { get; set; }

        public string               CertificateNumber { get; set; }

        public decimal              Multiplier { get; set; }

        public int                  Precision { get; set; }

        public int                  ChannelCount { get; set; }

        /// <summary>
        /// StopToken and InputRegex are kept as raw strings; nothing here compiles the pattern, so
        /// an invalid one is not caught by this type.
        /// </summary>
        public string               StopToken { get; set; }

        public string               InputRegex { get; set; }

        public bool                 IsPreventManualDataEntry { get; set; }

        public string               ComPort { get; set; }

        /// <summary>
        /// Serial settings are plain ints, not enums, so any integer can be held for baud rate,
        /// parity, data bits, stop bits and handshake.
        /// </summary>
        public int                  BaudRate { get; set; }

        public int                  Parity { get; set; }

        public int                  DataBits { get; set; }

        public int                  StopBits { get; set; }

        public int                  Handshake { get; set; }

        public ToolOperationMode    OperationMode { get; set; }

        public ToolApplicationMode  ToolApplicationMode { get; set; }
    }
}
