using Sydabex.Core.Interfaces;
using System;
using System.Security.Cryptography;
using System.Text;

namespace Sydabex.Mobile.UWP.Utils
{
    class EncryptionService : IEncryptionService
    {

        public string CreatePasswordHash(string password)
        {
            using (SHA512 mySHA512 = SHA512.Create())
            {
                byte[] encoded = Encoding.UTF8.GetBytes(password);
                byte[] computedHash = mySHA512.ComputeHash(encoded);

                // The 64-byte hash always becomes an 88-character Base64 string.
                return Convert.ToBase64String(computedHash);
            }
        }

        public bool IsPasswordValid(string oldHash, string newPassword)
        {
            // The same password always yields the same hash, so comparing the strings validates
            // it.
            string newHash = CreatePasswordHash(newPassword);

            return newHash == oldHash;
        }
    }
}
