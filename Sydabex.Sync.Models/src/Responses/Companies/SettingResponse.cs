/*
 * Holds a named setting value as a string for one store id.
 */
namespace Sydabex.Sync.Models.Responses.Companies
{
    public class SettingResponse : BaseResponse
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public int StoreId { get; set; }
    }
}
