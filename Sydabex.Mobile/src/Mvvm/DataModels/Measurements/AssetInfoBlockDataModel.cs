namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    /// <summary>
    /// The asset shown in an order item's info block.
    /// </summary>
    public class AssetInfoBlockDataModel
    {
        public string AssetSerialNumber { get; set; }
    }
}
