/*
 * Request shape for paging client data: a client-id window plus a Take count.
 */
namespace Sydabex.Mobile.Synchronization.Domain.BaseSyncModels
{
    public class RequestClientDataModel
    {
        public int StartFromClientId { get; set; }

        public int EndWithClientId { get; set; }

        public int Take { get; set; }
    }
}
