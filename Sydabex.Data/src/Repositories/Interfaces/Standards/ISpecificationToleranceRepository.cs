/*
 * Declares the contract for SpecificationTolerance entities, adding a batch view query.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Standards;
using Sydabex.Entities.Standards;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Standards
{
    public interface ISpecificationToleranceRepository : IRepository<SpecificationTolerance>
    {
        /// <summary>
        /// Takes an array of tolerance ids and returns a list of views.
        /// </summary>
        Task<List<SpecificationToleranceView>> GetSpecificationToleranceViewAsync(int[] specificationToleranceIds);
    }
}
