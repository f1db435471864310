namespace Sydabex.Core.Interfaces
{
    /// <summary>
    /// Hashes the offline password (PIN) and checks a typed one against a stored hash.
    /// </summary>
    public interface IEncryptionService
    {
        string CreatePasswordHash(string password);

        bool IsPasswordValid(string oldHash, string newPassword);
    }
}
