
/*
 * Holds the name, alias, email and title of one person assigned to a service order.
 */
namespace Sydabex.Mobile.Reporting.Storage.Views
{
    public class ServiceOrderAssigneeView : Sydabex.Database.Interfaces.IQueryView
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Alias { get; set; }
        public string Email { get; set; }
        public string Title { get; set; }
    }
}
