namespace Sydabex.Sync.Models.Responses.Levels
{
    /// <summary>
    /// Servicelevel to change specific service parameters and categories.
    /// </summary>
    public sealed class ServiceParameterOverrideResponse : BaseResponse
    {
        /// <summary>
        /// Either of the two nullable parameter ids may name the parameter being overridden.
        /// </summary>
        public int? ServiceLevelParameterId { get; set; }
        public int? ClientServiceLevelParameterId { get; set; }
        public int CategoryId { get; set; }
        /// <summary>
        /// Overriding value for the category, kept as text.
        /// </summary>
        public string Value { get; set; }
    }
}
