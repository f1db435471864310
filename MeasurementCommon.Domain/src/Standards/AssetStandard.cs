/*
 * Join entity that links an asset to a standard through both foreign keys and matching virtual
 * navigation properties.
 */
namespace MeasurementCommon.Domain.Models.Standards
{
    using global::MeasurementCommon.Domain.Models.Assets;

    public class AssetStandard : BaseMeasurementCommonEntity<int>
    {
        public int AssetId { get; set; }
        public int StandardId { get; set; }

        public virtual Asset Asset { get; set; }
        public virtual Standard Standard { get; set; }
    }
}
