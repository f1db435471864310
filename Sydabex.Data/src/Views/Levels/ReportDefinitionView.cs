namespace Sydabex.Data.Views.Levels
{
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Database.Interfaces;

    /// <summary>
    /// A report definition's id, name and type, as used for a pick list, with its labels per sheet.
    /// </summary>
    public sealed class ReportDefinitionView : IQueryView
    {
        public int ReportDefinitionId { get; set; }

        public string ReportDefinitionName { get; set; }

        public ReportType ReportType { get; set; }

        public int? HorizontalCount { get; set; }

        public int? VerticalCount { get; set; }
    }
}
