/*
 * Stores, clears and reads back one order's signature, choosing the vendor or client signature by
 * IsVendorSignature. UpdateSignatureAsync saves the image as a PNG data URI whose characters are
 * written as two bytes each. ConvertToLocalSignatureImage reverses that layout to get the raw
 * image bytes back.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Data.Views.Orders;
using Sydabex.Services.Services.Orders.Interfaces;

namespace Sydabex.Mobile.Mvvm.Models.Orders
{
  public sealed class AddSignaturePopupModel : BaseModel
  {
    public int ServiceOrderId { get; set; }
    public bool IsVendorSignature { get; set; }
    public bool IsSigned { get; set; }

    public async Task UpdateSignatureAsync(Stream stream)
    {
      var ordersService = DependencyResolver.Resolve<IOrdersService>();
      // A null stream means the signature was cleared: the stored signature is set to null and
      // IsSigned becomes false.
      if (stream == null)
      {
        if (IsVendorSignature)
        {
          await ordersService.UpdateVendorSignatureAsync(ServiceOrderId, null);
        }
        else
        {
          await ordersService.UpdateClientSignatureAsync(ServiceOrderId, null);
        }
        IsSigned = false;
        return;
      }

      byte[] bytes;
      using (MemoryStream ms = new MemoryStream())
      {
        stream.CopyTo(ms);
        var signatureBytes = ms.ToArray();
        string base64String = "data:image/png;base64," + Convert.ToBase64String(signatureBytes);
        // Each char is copied as two raw bytes. For example, a 26-character URI (the 22-character
        // prefix plus 4 Base64 characters) gives 52 bytes.
        bytes = new byte[base64String.Length * sizeof(char)];
        Buffer.BlockCopy(base64String.ToCharArray(), 0, bytes, 0, bytes.Length);
      }
      if (IsVendorSignature)
      {
        await ordersService.UpdateVendorSignatureAsync(ServiceOrderId, bytes);
      }
      else
      {
        await ordersService.UpdateClientSignatureAsync(ServiceOrderId, bytes);
      }
      IsSigned = true;
    }

    public async Task<SignatureView> GetSignImageAsync()
    {
      var ordersService = DependencyResolver.Resolve<IOrdersService>();
      return IsVendorSignature ?
        await ordersService.GetOrderVendorSignatureViewAsync(ServiceOrderId) :
        await ordersService.GetOrderClientSignatureViewAsync(ServiceOrderId);
    }

    public byte[] ConvertToLocalSignatureImage(byte[] signature)
    {
      if (signature == null || signature.Length == 0)
      {
        return null;
      }

      // Halves the byte count to rebuild the characters, then strips the data URI prefix before
      // Base64 decoding. Null or empty input returns null.
      char[] chars = new char[signature.Length / sizeof(char)];
      Buffer.BlockCopy(signature, 0, chars, 0, signature.Length);
      string base64String = new string(chars);
      return Convert.FromBase64String(base64String.Replace("data:image/png;base64,", string.Empty));
    }
  }
}
