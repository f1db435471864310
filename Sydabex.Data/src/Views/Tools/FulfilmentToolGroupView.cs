/*
 * Query row that summarizes a tool group within an area, with its classification, group name and
 * number of tools.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Tools
{
    public sealed class FulfilmentToolGroupView : IQueryView
    {
        public int AreaId { get; set; }
        public string ClassificationName { get; set; }
        public string GroupName { get; set; }
        public int ToolsCount { get; set; }
    }
}
