/*
 * Links a tool to an asset service record by ids, with UTC timestamps.
 */
using Sydabex.Core.Entities;
using System;

namespace ServiceOrderCommon.Domain.Models.Tools
{
    public class ToolServiceRecord : BaseServiceOrderCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata
    {
        public int ToolId { get; set; }

        public int AssetServiceRecordId { get; set; }

        public DateTime UpdatedOnUtc { get; set; }

        public DateTime CreatedOnUtc { get; set; }

        /// <summary>
        /// Returns both ids pipe-joined, e.g. tool 5 and record 9 give "5|9".
        /// </summary>
        public string GetMetadata()
        {
            return $"{ToolId}|{AssetServiceRecordId}";
        }
    }
}
