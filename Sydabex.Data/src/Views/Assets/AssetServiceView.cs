/*
 * Pairs a schedule segment's id and name with the next service date on it.
 */
using System;

namespace Sydabex.Data.Views.Assets
{
    public class AssetServiceView
    {
        public int SegmentId { get; set; }
        public string SegmentName { get; set; }
        public DateTime? NextServiceDate { get; set; }
    }
}
