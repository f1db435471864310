/*
 * One named setting value as text, tied to a store id.
 */
namespace Sydabex.Core.Shared.Views
{
    public class CompanySettingView
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public int StoreId { get; set; }
    }
}
