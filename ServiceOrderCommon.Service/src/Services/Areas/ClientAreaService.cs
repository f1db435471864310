/*
 * Removes the links between one area and a set of clients through the order unit of work.
 */
using ServiceOrderCommon.Domain.Models.Areas;
using ServiceOrderCommon.Storage.Persistence.Uow;
using System;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Service.Services.Areas
{
    public class ClientAreaService : IClientAreaService
    {
        private readonly IOrderUnitOfWork _uow;

        public ClientAreaService(IOrderUnitOfWork uow)
        {
            _uow = uow;
        }

        /// <summary>
        /// Loads the matching client-area rows, removes them and commits once. The commit runs even
        /// when nothing matched.
        /// </summary>
        public async Task UnassignClientsAsync(int areaId, int[] clientIds)
        {
            var clientAreasToUnlink = await _uow.ClientAreaRepository.GetClientAreasAsync(areaId, clientIds);

            _uow.ClientAreaRepository.RemoveRange(clientAreasToUnlink);
            await _uow.CompleteAsync(false);
        }
    }
}
