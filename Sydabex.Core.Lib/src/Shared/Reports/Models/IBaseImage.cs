namespace Sydabex.Core.Shared.Reports.Models
{
    /// <summary>
    /// A report row that carries a QR code and a barcode image, with the text the barcode encodes.
    /// </summary>
    public interface IBaseImage
    {
        byte[] QrCode { get; set; }

        byte[] BarCode { get; set; }

        string BarCodeString { get; set; }
    }
}
