/*
 * Declares certification capability data access, with only the members inherited from
 * IRepository<CertificationCapability>.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Repositories.Interfaces.Certification
{
    public interface ICertificationCapabilityRepository : IRepository<CertificationCapability>
    {
    }
}
