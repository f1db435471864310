/*
 * Holds a task's availability, whether it is hidden from the checklist, and its details text.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.CheckList
{
    public class TaskResultView
    {
        public ServiceTaskAvailability ServiceTaskAvailability { get; set; }
        public bool HideFromChecklist { get; set; }
        public string TasksDetails { get; set; }
    }
}
