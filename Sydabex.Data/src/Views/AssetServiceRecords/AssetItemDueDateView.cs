/*
 * Query row carrying one asset item's due date, which may be null.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;
using System;

namespace Sydabex.Data.Views.AssetServiceRecords
{
    public class AssetItemDueDateView : IQueryView
    {
        public DateTime? AssetItemDueDate { get; set; }
    }
}
