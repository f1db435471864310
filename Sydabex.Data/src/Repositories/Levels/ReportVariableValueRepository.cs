/*
 * Reads a report definition's book-name or file-name template, each stored as the value of the
 * report variable with that fixed name.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Levels;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Repositories.Levels
{
    internal sealed class ReportVariableValueRepository : Repository<ReportVariableValue>, IReportVariableValueRepository
    {
        public ReportVariableValueRepository(DatabaseContext context)
            : base(context)
        {
        }

        public async Task<string> GetBookNameTemplateAsync(int reportDefinitionId)
        {
            // Returns null when the definition has no value for this variable. No order is given,
            // so if several match, the first row the database returns wins.
            return await Source
                .Where(item => item.ReportDefinitionId == reportDefinitionId)
                .Where(item => item.ReportVariable.VariableName == "BookName")
                .Select(item => item.VariableValue)
                .FirstOrDefaultAsync();
        }

        public async Task<string> GetFilenameTemplateAsync(int reportDefinitionId)
        {
            // Same lookup as the book-name template, keyed on the FileName variable instead.
            return await Source
                .Where(item => item.ReportDefinitionId == reportDefinitionId)
                .Where(item => item.ReportVariable.VariableName == "FileName")
                .Select(item => item.VariableValue)
                .FirstOrDefaultAsync();
        }
    }
}
