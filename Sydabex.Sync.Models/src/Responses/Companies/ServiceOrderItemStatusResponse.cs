using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Companies
{
    /// <summary>
    /// Workflow status defined by a company.
    /// </summary>
    public sealed class ServiceOrderItemStatusResponse : BaseResponse
    {
        public int CompanyId { get; set; }
        public WorkStatus StatusType { get; set; }
        public string StatusTitle { get; set; }
        public bool IsReenterPassword { get; set; }
        public bool IsProvideExplanation { get; set; }

        /// <summary>
        /// Resolver los valores que antes se resolvian por el nombre del estatus.
        /// </summary>
        public int? ServiceGroupId { get; set; }
        /// <summary>
        /// Null when the status is tied to no service level.
        /// </summary>
        public int? ServiceLevelId { get; set; }
    }
}
