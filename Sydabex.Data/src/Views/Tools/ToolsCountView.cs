/*
 * Query row with four tool counts: previously used tools, company tools, the caller's own tools
 * and tool groups.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Tools
{
    public sealed class ToolsCountView : IQueryView
    {
        public int PreviouslyUsedToolsCount { get; set; }
        public int CompanyToolsCount { get; set; }
        public int MyToolsCount { get; set; }
        public int ToolsGroupCount { get; set; }
    }
}
