/*
 * Carries a client company's id and name, plus a flag about the current employee's order
 * assignments.
 */
namespace Sydabex.Sync.Models.Responses.Clients
{
    public class ClientCompanyNameResponse : BaseResponse
    {
        public int ClientCompanyId { get; set; }

        public string ClientCompanyName { get; set; }

        public bool IsCurrentEmployeeHaveOrdersAssignment { get; set; }
    }
}
