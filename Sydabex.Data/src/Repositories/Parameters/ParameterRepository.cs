/*
 * Reads all tool parameters as ParameterView rows by running a fixed raw SQL query through the
 * unit of work instead of the Entity Framework set.
 */
#region Usings

using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Parameters;
using Sydabex.Data.Views.Tools;
using Sydabex.Entities.Commons;
using System.Collections.Generic;
using System.Threading.Tasks;

#endregion

namespace Sydabex.Data.Repositories.Parameters
{
    internal sealed class ParameterRepository : Persistence.BaseRepository.Repository<Parameter>, IParameterRepository
    {
        /// <summary>
        /// Provides QueryAsync for the raw SQL query below.
        /// </summary>
        private readonly IUnitOfWork _uow;

        #region Constructors

        public ParameterRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
        {
            _uow = uow;
        }

        #endregion Constructors

        #region Methods

        public async Task<List<ParameterView>> GetParameterViewsAsync()
        {
            // Column aliases match ParameterView property names so the query helper can map each
            // row. There is no WHERE clause, so every Parameter row is returned.
            const string query = "SELECT" + Constants.Constants.NewLine +
                                 "    Id as ParameterId," + Constants.Constants.NewLine +
                                 "    ParameterName as ParameterName," + Constants.Constants.NewLine +
                                 "    UnitOfMeasure as UnitOfMeasure," + Constants.Constants.NewLine +
                                 "    DisplayFormat as DisplayFormat," + Constants.Constants.NewLine +
                                 "    ToolTypeId as ToolTypeId" + Constants.Constants.NewLine +
                                 "FROM Parameter";

            // No parameters are passed because the query text is constant and takes no input.
            var parameterViews = await _uow.QueryAsync<ParameterView>(query);

            return parameterViews;
        }

        #endregion Methods
    }
}
