/*
 * Names a manufacturer, optionally tied to a company by nullable id.
 */
namespace Sydabex.Sync.Models.Responses.Products
{
    public sealed class ManufacturerResponse : BaseResponse
    {
        public string   Name { get; set; }

        public int?     CompanyId { get; set; }
    }
}
