/*
 * Holds custom as-found/as-left notes text with flags for hiding those notes or overriding default
 * notes.
 */
namespace Sydabex.Data.Views.OrderItems.OrderItemTasks
{
    public class TaskNotesView
    {
        public string CustomAsFoundAsLeftNotes { get; set; }

        public bool HideAsFoundAsLeftNotes { get; set; }

        public bool OverrideDefaultNotes { get; set; }
    }
}
