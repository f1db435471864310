/*
 * Renders a message as a QR code or Code 128 barcode image and returns it as PNG bytes. Both
 * public methods read options from a parameter string through ParseUtil: DisplayCode and
 * AngleDegree for both, and ErrorCorrection for QR only. Each configures a ZXing BarcodeWriter
 * that produces a WriteableBitmap, rotates it by the parsed angle, and passes it to
 * GetImageFromRawImageAsync, which PNG-encodes the pixel buffer in memory. A null, empty or
 * whitespace message yields null instead of an image.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Sydabex.Core.Shared.Reports.Utils;
using Sydabex.Report.Reports;
using Windows.Graphics.Imaging;
using Windows.Storage.Streams;
using Windows.UI.Xaml.Media.Imaging;
using Sydabex.Core.Reports;
using ZXing;
using ZXing.Common;
using ZXing.QrCode.Internal;


namespace Sydabex.Mobile.UWP.Utils.Reporting
{
    class SydabexBarcode : BarcodeBase, ISydabexBarcode
    {
        /// <summary>
        /// Returns PNG bytes of a QR code for the message, or null when the message is blank.
        /// </summary>
        public async Task<byte[]> GetQrLabelAsync(string message, string paramString)
        {
            if (!string.IsNullOrWhiteSpace(message))
            {
                ICollection<KeyValuePair<string, string>> keyValuePairs = ParseUtil.ParseParameterString(paramString);
                bool pureBarcode = false;
                string value = ParseUtil.GetValue(keyValuePairs, "DisplayCode");
                // The comparison is exact and case-sensitive, so only "False" switches to a bare
                // code without the human-readable text; "false" or a missing key keeps the text.
                if (value == "False")
                {
                    pureBarcode = true;
                }
                // M is the default and is also used when the key is absent.
                ErrorCorrectionLevel errorCorrectionLevel = ErrorCorrectionLevel.M;
                string errorCorrection = ParseUtil.GetValue(keyValuePairs, "ErrorCorrection");
                if (errorCorrection != null)
                {
                    // Matching is case-sensitive, so a lowercase "h" or any unknown letter falls
                    // through to M.
                    switch (errorCorrection)
                    {
                        case "H":
                            {
                                errorCorrectionLevel = ErrorCorrectionLevel.H;
                                break;
                            }
                        case "L":
                            {
                                errorCorrectionLevel = ErrorCorrectionLevel.L;
                                break;
                            }
                        case "M":
                            {
                                errorCorrectionLevel = ErrorCorrectionLevel.M;
                                break;
                            }
                        case "Q":
                            {
                                errorCorrectionLevel = ErrorCorrectionLevel.Q;
                                break;
                            }
                        default:
                            {
                                errorCorrectionLevel = ErrorCorrectionLevel.M;
                                break;
                            }
                    }
                }
                // The options request a 100 by 100 pixel image with a one-module margin, and the
                // chosen correction level is passed as a ZXing hint. The message is lowercased
                // before encoding, so a scan returns the lowercase text.
                WriteableBitmap writeableBitmap =
                    (new BarcodeWriter
                    {
                        Options = new EncodingOptions
                        {
                            Width = 100,
                            Height = 100,
                            Margin = 1,
                            PureBarcode = pureBarcode,
                            Hints = {new KeyValuePair<EncodeHintType, object>(EncodeHintType.ERROR_CORRECTION, errorCorrectionLevel)}
                        },
                        Format = BarcodeFormat.QR_CODE
                    }).Write(message.ToLower());
                string angleDegree = ParseUtil.GetValue(keyValuePairs, "AngleDegree");
                // If the value is missing or not an integer, TryParse leaves angle at 0 and the
                // image is not turned.
                int.TryParse(angleDegree, out int angle);
                writeableBitmap = writeableBitmap.Rotate(angle);
                return await GetImageFromRawImageAsync(writeableBitmap);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Works like GetQrLabelAsync but produces Code 128 with no margin and no error-correction
        /// setting.
        /// </summary>
        public async Task<byte[]> GetBarCode128Async(string message, string paramString)
        {
            var pureBarcode = false;
            if (!string.IsNullOrWhiteSpace(message))
            {
                ICollection<KeyValuePair<string, string>> keyValuePairs = ParseUtil.ParseParameterString(paramString);
                string value = ParseUtil.GetValue(keyValuePairs, "DisplayCode");
                if (value == "False")
                {
                    pureBarcode = true;
                }

                WriteableBitmap writeableBitmap = new BarcodeWriter()
                    {
                        Options = new EncodingOptions() {Width = 100, Height = 100, Margin = 0, PureBarcode = pureBarcode},
                        Format = BarcodeFormat.CODE_128
                    }
                    .Write(message.ToLower());
                string angleDegree = ParseUtil.GetValue(keyValuePairs, "AngleDegree");
                int.TryParse(angleDegree, out int angle);
                writeableBitmap = writeableBitmap.Rotate(angle);
                return await GetImageFromRawImageAsync(writeableBitmap);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Encodes the bitmap's raw BGRA pixels as a PNG in an in-memory stream, then reads the
        /// whole stream back into a new byte array.
        /// </summary>
        private async Task<byte[]> GetImageFromRawImageAsync(WriteableBitmap writeableBitmap)
        {
            using (InMemoryRandomAccessStream inMemoryRandomAccessStream = new InMemoryRandomAccessStream())
            {
                BitmapEncoder bitmapEncoder =
                    await BitmapEncoder.CreateAsync(BitmapEncoder.PngEncoderId,
                        inMemoryRandomAccessStream);
                byte[] pixels = writeableBitmap.PixelBuffer.ToArray();
                // The pixel buffer is passed as premultiplied BGRA8 at the bitmap's own width and
                // height, tagged with 600 DPI in both directions.
                bitmapEncoder.SetPixelData(BitmapPixelFormat.Bgra8, BitmapAlphaMode.Premultiplied,
                    (uint) writeableBitmap.PixelWidth, (uint) writeableBitmap.PixelHeight, 600d, 600d, pixels);
                // The PNG data is complete in the stream only after this flush, so reading must
                // come afterwards.
                await bitmapEncoder.FlushAsync();
           
                inMemoryRandomAccessStream.Seek(0L);
                using (DataReader dataReader = new DataReader(inMemoryRandomAccessStream.GetInputStreamAt(0L)))
                {
                    // The stream size after flushing is the full PNG length, so one load and one
                    // read of that many bytes fill the array.
                    await dataReader.LoadAsync((uint) inMemoryRandomAccessStream.Size);
                    byte[] numArray = new byte[inMemoryRandomAccessStream.Size];
                    dataReader.ReadBytes(numArray);
                    return numArray;
                }
            }
        }
    }
}
