/*
 * Creates new address rows through the unit of work, either as a copy of an existing address or as
 * a blank one. Each method saves at once and returns the id of the new row.
 */
using System.Threading.Tasks;

using Sydabex.Core.Lib.Extensions;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Services.Services.Address.Interfaces;

namespace Sydabex.Services.Services.Address
{
    internal sealed class AddressService : IAddressService
    {
        private readonly IUnitOfWork _uow;

        #region Constructors

        public AddressService(IUnitOfWork uow)
        {
            _uow = uow;
        }

        #endregion

        public async Task<int?> CopyAddressAsync(int addressId)
        {
            var entAddress = await _uow.AddressRepository.FindAsync(addressId);

            if (entAddress is null)
            {
                // An unknown address id gives null, and nothing is added or saved.
                return null;
            }

            var newAddress = entAddress.CloneProperties(true);

            // Id is reset to 0 so the clone is added as a new row and not as the source row;
            // DataVersion is cleared so the copy does not keep the source's version bytes.
            newAddress.Id = 0;
            newAddress.DataVersion = new byte[] { };
            _uow.AddressRepository.Add(newAddress);

            await _uow.CompleteAsync();

            // The new id is read only after CompleteAsync has saved the row.
            return newAddress.Id;
        }

        public async Task<int> CreateEmptyAddressAsync()
        {
            var newAddress = new Sydabex.Entities.Commons.Address();
            _uow.AddressRepository.Add(newAddress);
            await _uow.CompleteAsync();
            return newAddress.Id;
        }
    }
}
