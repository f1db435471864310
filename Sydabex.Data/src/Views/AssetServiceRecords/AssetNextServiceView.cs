/*
 * Query row holding an asset's next service level name and code and its next service date, if any.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;
using System;

namespace Sydabex.Data.Views.AssetServiceRecords
{
    public class AssetNextServiceView : IQueryView
    {
        public string NextServiceLevel { get; set; }
        public string NextServiceLevelCode { get; set; }
        public DateTime? NextServiceDate { get; set; }
    }
}
