/*
 * Pairs the current company's id with a client company's id, both set by the constructor, to mark
 * a company selected for sync.
 */
namespace Sydabex.Core.Views
{
    public class SelectedToSyncCompanyView
    {
        public int CurrentCompanyId { get; set; }
        public int ClientCompanyId { get; set; }

        public SelectedToSyncCompanyView(int currentCompanyId, int clientCompanyId)
        {
            CurrentCompanyId = currentCompanyId;
            ClientCompanyId = clientCompanyId;
        }
    }
}
