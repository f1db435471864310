/*
 * Gives Currency entities the base repository's generic data access behind ICurrencyRepository and
 * adds no queries of its own.
 */
#region Usings

using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Prices;
using Sydabex.Entities.Price;

#endregion

namespace Sydabex.Data.Repositories.Prices
{
    internal sealed class CurrencyRepository : Persistence.BaseRepository.Repository<Currency>, ICurrencyRepository
    {
        #region Constructors

        public CurrencyRepository(DatabaseContext context) : base(context)
        {
        }

        #endregion Constructors
    }
}
