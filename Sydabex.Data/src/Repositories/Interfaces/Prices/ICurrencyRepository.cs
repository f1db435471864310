/*
 * Declares currency data access, with only the members inherited from IRepository<Currency>.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Price;

namespace Sydabex.Data.Repositories.Interfaces.Prices
{
    public interface ICurrencyRepository : IRepository<Currency>
    {
    }
}
