/*
 * Query row for a parameter of a tool type, with its name, unit of measure and display format
 * string.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Tools
{
    public class ParameterView: IQueryView
    {
        public int ParameterId { get; set; }
        public int ToolTypeId { get; set; }
        public string ParameterName { get; set; }
        public string UnitOfMeasure { get; set; }
        public string DisplayFormat { get; set; }
    }
}
