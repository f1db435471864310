using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Companies
{
    /// <summary>
    /// Rule on one status, comparing an attribute value by CompareRule.
    /// </summary>
    public sealed class ServiceOrderItemStatusAttributeResponse : BaseResponse
    {
        public int ServiceOrderItemStatusId { get; set; }

        /// <summary>
        /// Gets or sets name of the attribute.
        /// </summary>
        public string AttributeName { get; set; }

        /// <summary>
        /// Gets or sets the source of the attribute.
        /// </summary>
        public ServiceOrderItemStatusAttributeSource AttributeSource { get; set; }

        /// <summary>
        /// Gets or sets the value of the attribute.
        /// </summary>
        public string AttributeValue { get; set; }

        /// <summary>
        /// Gets or sets the comparison rule.
        /// </summary>
        public CompareRule CompareRule { get; set; }
    }
}
