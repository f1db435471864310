/*
 * Returns the measurement standard view for a standard id by passing the id unchanged to the
 * standard repository; this class adds no lookup, check or caching of its own.
 */
using System.Threading.Tasks;
using Sydabex.Core.Lib.Models.Measurements.Init;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Services.Services.Standards.Interfaces;

namespace Sydabex.Services.Services.Standards
{
    internal sealed class SpecificationService : ISpecificationService
    {
        private readonly IUnitOfWork _uow;

        public SpecificationService(IUnitOfWork uow)
        {
            _uow = uow;
        }

        public Task<MeasurementStandardView> GetMeasurementStandardViewAsync(int standardId)
        {
            return _uow.StandardRepository.GetMeasurementStandardAsync(standardId);
        }
    }
}
