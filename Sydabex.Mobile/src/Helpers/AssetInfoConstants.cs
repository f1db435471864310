/*
 * Holds string names for the asset identifier fields, one constant per field, each equal to its
 * own name.
 */
namespace Sydabex.Mobile.Helpers
{
    public class AssetInfoConstants
    {
        public const string SerialNumber = "SerialNumber";
        public const string AssetTag = "AssetTag";
        public const string AssetUser = "AssetUser";
        public const string LegacyIdentifier = "LegacyIdentifier";
        public const string EquipmentId = "EquipmentId";
    }
}
