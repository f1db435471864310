/*
 * Describes an attribute by name, scope and a service flag; CompanyId is nullable, so an attribute
 * may have no company.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Products
{
    public sealed class AttributeResponse : BaseResponse
    {
        public string           Name { get; set; }

        public int?             CompanyId { get; set; }
        
        public bool             IsService { get; set; }

        public AttributeScope   AttributeScope { get; set; }
    }
}
