/*
 * Declares the contract for Standard entities, adding a measurement view query.
 */
using Sydabex.Core.Lib.Models.Measurements.Init;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Standards;
using Sydabex.Entities.Standards;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Standards
{
    public interface IStandardRepository : IRepository<Standard>
    {
        /// <summary>
        /// Returns one MeasurementStandardView for a single standard id.
        /// </summary>
        Task<MeasurementStandardView> GetMeasurementStandardAsync(int standardId);
    }
}
