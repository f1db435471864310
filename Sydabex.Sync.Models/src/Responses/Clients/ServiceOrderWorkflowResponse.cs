/*
 * Names a service order workflow for one company id.
 */
namespace Sydabex.Sync.Models.Responses.Clients
{
    public class ServiceOrderWorkflowResponse : BaseResponse
    {
        public string WorkflowName { get; set; }

        public int CompanyId { get; set; }
    }
}
