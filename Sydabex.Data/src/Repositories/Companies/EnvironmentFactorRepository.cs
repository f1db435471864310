/*
 * Lists the factors attached to one environment, shaped into EnvironmentFactorView by a shared
 * projection extension.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Measurements.Sandbox;
using Sydabex.Data.Extensions;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Companies;
using Sydabex.Entities.Sites;

namespace Sydabex.Data.Repositories.Companies
{
    internal sealed class EnvironmentFactorRepository : Repository<EnvironmentFactor>, IEnvironmentFactorRepository
    {
        #region Constructor

        public EnvironmentFactorRepository(DatabaseContext context) : base(context)
        {
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Factors flagged IsCalculated are excluded, so only the remaining factors of the
        /// environment are returned. An unknown environment id gives an empty list, not null.
        /// </summary>
        public Task<List<EnvironmentFactorView>> GetEnvironmentFactorViewsByEnvironmentAsync(int environmentId)
        {
            return Source.Where(item => item.EnvironmentId == environmentId).Where(item => !item.IsCalculated).SelectEnvironmentFactorView().ToListAsync();
        }

        #endregion
    }
}
