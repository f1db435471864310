using System;

namespace Sydabex.Core.Lib.Utils
{
    public static class CryptographyUtil
    {
        /// <summary>
        /// Turns the bytes back into the string they were copied from, two bytes per char, as a
        /// signature is stored (its "data:image/png;base64,..." text). An odd last byte is dropped.
        /// </summary>
        public static string GetBase64StringFromByteArray(byte[] bytes)
        {
            var chars = new char[bytes.Length / sizeof(char)];
            Buffer.BlockCopy(bytes, 0, chars, 0, chars.Length * sizeof(char));
            return new string(chars);
        }
    }
}
