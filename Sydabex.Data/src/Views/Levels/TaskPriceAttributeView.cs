/*
 * Query view linking a service task price id to its service task id and attribute name.
 */
namespace Sydabex.Data.Views.Levels
{
    using Sydabex.Database.Interfaces;

    public class TaskPriceAttributeView : IQueryView
    {
        public int ServiceTaskPriceId { get; set; }

        public int ServiceTaskId { get; set; }

        public string ServiceTaskPriceAttributeName { get; set; }
    }
}
