using Sydabex.Core.Interfaces;
using System;
using System.Security.Cryptography;
using System.Text;

namespace Sydabex.Mobile.UWP.Utils
{
    class EncryptionService : IEncryptionService
    {

        private const int Iterations = 100000;

        /// <summary>
        /// A salted PBKDF2 hash, stored as "salt:hash".
        /// </summary>
        public string CreatePasswordHash(string password)
        {
            return CreatePasswordHash(password, RandomNumberGenerator.GetBytes(16));
        }

        /// <summary>
        /// A hash stored before the salt was added is an unsalted SHA-512 of the password.
        /// </summary>
        public bool IsPasswordValid(string oldHash, string newPassword)
        {
            string[] stored = (oldHash ?? string.Empty).Split(':');
            string newHash = stored.Length == 2
                ? CreatePasswordHash(newPassword, Convert.FromBase64String(stored[0]))
                : Convert.ToBase64String(SHA512.HashData(Encoding.UTF8.GetBytes(newPassword)));

            return newHash == oldHash;
        }

        private static string CreatePasswordHash(string password, byte[] salt)
        {
            byte[] computedHash = Rfc2898DeriveBytes.Pbkdf2(password, salt, Iterations, HashAlgorithmName.SHA512, 64);

            return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(computedHash);
        }
    }
}
