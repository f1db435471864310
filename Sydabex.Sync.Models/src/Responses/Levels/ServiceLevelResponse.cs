/*
 * Describes a service level: name, annotation, description, document number and section, a code
 * and a system mode. It also carries a deletion flag, a required group id and an optional standard
 * id.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Levels
{
    public sealed class ServiceLevelResponse : BaseResponse
    {
        public bool ChecklistPassFail { get; set; }
        public string Name { get; set; }
        public string Annotation { get; set; }
        public string Description { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentSection { get; set; }
        public string ServiceLevelCode { get; set; }
        public ServiceSystemMode SystemMode { get; set; }
        public bool IsDeleted { get; set; }
        public int ServiceGroupId { get; set; }
        /// <summary>
        /// Nullable, unlike ServiceGroupId, so a level can carry no standard; an unset group id
        /// reads as zero instead.
        /// </summary>
        public int? StandardId { get; set; }
    }
}
