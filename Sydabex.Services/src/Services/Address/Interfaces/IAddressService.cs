/*
 * Copies an address, with a nullable id result, or creates an empty one.
 */
using System.Threading.Tasks;

namespace Sydabex.Services.Services.Address.Interfaces
{
    public interface IAddressService
    {
        Task<int?> CopyAddressAsync(int addressId);

        Task<int> CreateEmptyAddressAsync();
    }
}
