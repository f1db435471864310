using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Levels
{
    /// <summary>
    /// Task within a service level; ServiceOptionId is null when the task is tied to no option.
    /// </summary>
    public sealed class ServiceTaskResponse : BaseResponse
    {
        public int ServiceLevelId { get; set; }
        public int? ServiceOptionId { get; set; }

        /// <summary>
        /// Signals the availability of the services based on location.
        /// </summary>
        public ServiceTaskAvailability Availability { get; set; }

        /// <summary>
        /// Free text and a service code, both kept as strings.
        /// </summary>
        public string TextValue { get; set; }
        public string ServiceCode { get; set; }

        /// <summary>
        /// Obtener o establecer un número de documento relacionado, si existe.
        /// </summary>
        public string DocumentNumber { get; set; }

        /// <summary>
        /// Obtener o establecer el apartado del documento relacionado, si procede.
        /// </summary>
        public string DocumentSection { get; set; }
        /// <summary>
        /// Soft delete flag, so deleted tasks still come through the sync.
        /// </summary>
        public bool IsDeleted { get; set; }
    }
}
