/*
 * Holds a named client class tied to one company id.
 */
namespace Sydabex.Sync.Models.Responses.Clients
{
    public class ClientClassResponse : BaseResponse
    {
        public int CompanyId { get; set; }

        public string Name { get; set; }
    }
}
