namespace Sydabex.Sync.Models.Responses.Companies
{
    /// <summary>
    /// Pairs a service order item status with the status after it.
    /// </summary>
    public sealed class CurrentNextServiceOrderItemStatusResponse : BaseResponse
    {
        /// <summary>
        /// Gets or sets esado de la orden de servicio.
        /// </summary>
        public int CurrentStatusId { get; set; }

        /// <summary>
        /// Gets or sets esatdo de la orden de servicio despues del esatdo actual.
        /// </summary>
        public int NextAfterCurrentStatusId { get; set; }
    }
}
