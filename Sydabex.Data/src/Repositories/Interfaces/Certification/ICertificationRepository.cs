/*
 * Declares certification data access, with only the members inherited from
 * IRepository<Certification>.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Companies;

namespace Sydabex.Data.Repositories.Interfaces.Certification
{
    public interface ICertificationRepository : IRepository<Entities.Companies.Certification>
    {
    }
}
