/*
 * Holds the tool ranges that can be chosen for measurement points, either as one flat list or
 * grouped per point, together with a ToolApplicationMode. ToolRangeViewModel is the shared item
 * type, and its full constructor fills in a display title when none is given. The top-level lists
 * start empty.
 */
namespace Sydabex.Data.Views.Measurements
{
    using System.Collections.Generic;
    using Sydabex.Core.Lib.Enums;

    public sealed class ToolRangeSelectionView
    {
        public ToolApplicationMode ToolApplicationMode { get; set; }

        public List<ToolRangeSelectorGroupViewModel> ToolRangeSelectorGroupViews { get; set; } = new();

        public List<ToolRangeViewModel> ToolRangeSelectorViews { get; set; } = new();
    }

    public sealed class ToolRangeSelectorGroupViewModel
    {
        public int MeasurementPointId { get; set; }

        /// <summary>
        /// No initializer, so this is null on a new group, unlike the lists in
        /// ToolRangeSelectionView; assign a list before adding items.
        /// </summary>
        public List<ToolRangeViewModel> ToolRangeSelectorViews { get; set; }
    }

    public sealed class ToolRangeViewModel
    {
        /// <summary>
        /// Leaves every property at its default, including a null RangeTitle, and composes no
        /// title.
        /// </summary>
        public ToolRangeViewModel()
        { }

        public ToolRangeViewModel(
            int measurementPointId,
            int toolRangeId,
            string rangeTitle,
            ToolRangeMode rangeMode,
            decimal? rangeMax,
            decimal? rangeMin,
            string unitOfMeasure,
            decimal? resolution)
        {
            this.MeasurementPointId = measurementPointId;
            this.ToolRangeId = toolRangeId;
            this.RangeMax = rangeMax;
            this.RangeMin = rangeMin;
            this.UnitOfMeasure = unitOfMeasure;
            this.Resolution = resolution;
            // RangeMin, RangeMax and UnitOfMeasure are assigned first because the composed title
            // reads them. A null, empty or whitespace rangeTitle is replaced by ComposeRangeTitle,
            // with a missing bound passed as 0; for example, rangeMin null and rangeMax 10
            // composes from 0 and 10. Any other title is kept unchanged, and rangeMode is used
            // only here and is not stored.
            this.RangeTitle = string.IsNullOrWhiteSpace(rangeTitle) ? Sydabex.Core.Lib.Measurements.ToolRange.ToolRangeUtil.ComposeRangeTitle(rangeMode, this.RangeMin.GetValueOrDefault(), this.RangeMax.GetValueOrDefault(), this.UnitOfMeasure) : rangeTitle;
        }

        public int MeasurementPointId { get; set; }

        public int ToolRangeId { get; set; }

        public string RangeTitle { get; set; }

        public decimal? RangeMax { get; set; }

        public decimal? RangeMin { get; set; }

        public string UnitOfMeasure { get; set; }

        public decimal? Resolution { get; set; }
    }
}
