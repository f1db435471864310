/*
 * Declares two async generators, a barcode and a QR label, each taking a message and a parameter
 * string and returning bytes.
 */
using System.Threading.Tasks;

namespace Sydabex.Core.Reports
{
    public interface ISydabexBarcode
    {
        Task<byte[]> GetBarCode128Async(string message, string paramString);
        Task<byte[]> GetQrLabelAsync(string message, string paramString);
    }
}
