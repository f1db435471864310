using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Shared.Utils.StringPattern.Containers
{
    /// <summary>
    /// A service order item field read out of a task name.
    /// </summary>
    public class ServiceOrderItemFieldParsedModel : TaskChecklistNameParsedContainer
    {
        public ServiceOrderItemFieldParsedModel(string name, ChecklistFieldType type, string template = "")
            : base(name, type, template)
        {
        }
    }
}
