using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.DataModels
{
    /// <summary>
    /// A report that can be generated for an order or order item; the name is shown on its button.
    /// </summary>
    public class ReportDefinitionDataModel : BaseDataModel
    {
        public int ReportDefinitionId { get; set; }

        public string ReportDefinitionName { get; set; }

        public ReportType ReportType { get; set; }

        /// <summary>
        /// Labels per sheet across and down; more than one asks for the starting cell first.
        /// </summary>
        public int? HorizontalCount { get; set; }

        public int? VerticalCount { get; set; }
    }
}
