/*
 * Links one area id to one client id on top of BaseResponse.
 */
namespace Sydabex.Sync.Models.Responses.Clients
{
    public class ClientAreaResponse : BaseResponse
    {
        public int AreaId { get; set; }
        public int ClientId { get; set; }
    }
}
