/*
 * Adds one batch lookup to the generic order repository for service agreements: the service level
 * ids for a list of nullable agreement ids.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using ServiceOrderCommon.Domain.Models.Agreements;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;

namespace ServiceOrderCommon.Storage.Repositories.Agreements.Interfaces
{
  public interface IServiceAgreementRepository : IBaseOrderRepository<ServiceAgreement>
  {
    Task<List<int>> GetServiceLevelIdsAsync(List<int?> serviceAgreementIds);
  }
}
