using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Levels
{
    /// <summary>
    /// Servicelevel Model for Custom fields.
    /// </summary>
    public sealed class ServiceOptionResponse : BaseResponse
    {
        /// <summary>
        /// Option belongs to the service group named by ServiceGroupId.
        /// </summary>
        public string Name { get; set; }
        public string Description { get; set; }
        public ServiceSystemMode SystemMode { get; set; }
        /// <summary>
        /// Soft delete flag, so a deleted option still comes through the sync as a record.
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// A value indicating whether to hide the option from the product check list or not.
        /// </summary>
        public bool HideFromChecklist { get; set; }
        /// <summary>
        /// Sort position among the options in the list.
        /// </summary>
        public int DisplayOrder { get; set; }

        /// <summary>
        /// Variacion del precio por categoria.
        /// </summary>
        public bool PriceByCategory { get; set; }

        /// <summary>
        /// Variacion del precio por canal.
        /// </summary>
        public bool PriceByChannel { get; set; }

        /// <summary>
        /// Variacion del precio por atrbuto.
        /// </summary>
        public bool PriceByAttribute { get; set; }
        /// <summary>
        /// Links the option to its service group, as ServiceMeasurementResponse does.
        /// </summary>
        public int ServiceGroupId { get; set; }
    }
}
