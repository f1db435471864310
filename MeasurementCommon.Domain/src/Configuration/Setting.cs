/*
 * Setting is a named string value tied to a store id. ToString returns its Name, which is null
 * when Name is unset.
 */
namespace MeasurementCommon.Domain.Models.Configuration
{
    using Sydabex.Core.Entities;

    public class Setting : BaseMeasurementCommonEntity<int>
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public int StoreId { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
