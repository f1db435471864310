/*
 * Extends the Parameter repository with a query that takes no arguments and returns a list of
 * ParameterView.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Tools;
using Sydabex.Entities.Commons;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Parameters;

public interface IParameterRepository : IRepository<Parameter>
{
    Task<List<ParameterView>> GetParameterViewsAsync();
}
