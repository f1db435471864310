using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Shared.Utils.StringPattern.Containers
{
    /// <summary>
    /// One field read out of a task name: its name, value type and the pattern given in
    /// parentheses after the type (empty when there is none).
    /// </summary>
    public abstract class TaskChecklistNameParsedContainer
    {
        protected TaskChecklistNameParsedContainer(string name, ChecklistFieldType type, string template = "")
        {
            Name = name;
            Type = type;
            Template = template;
        }

        public string Name { get; }

        public ChecklistFieldType Type { get; }

        public string Template { get; }
    }
}
