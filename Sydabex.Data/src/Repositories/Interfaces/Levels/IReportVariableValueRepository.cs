/*
 * Declares the repository contract for ReportVariableValue entities. It adds two lookups that each
 * take a report definition id and resolve to a string template.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Levels;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Levels;

public interface IReportVariableValueRepository : IRepository<ReportVariableValue>
{  
    Task<string> GetFilenameTemplateAsync(int reportDefinitionId);
    Task<string> GetBookNameTemplateAsync(int reportDefinitionId);
}
