/*
 * Extends the generic ReportVariant repository with one query. Given a report definition id, it
 * returns a list of ReportVariantConditionView projections rather than ReportVariant entities.
 */
using Sydabex.Core.Shared.Reports.Views;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Levels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Levels;

public interface IReportVariantRepository : IRepository<ReportVariant>
{
    Task<List<ReportVariantConditionView>> GetReportVariantConditionViewsByDefinitionAsync(int reportDefinitionId); 
}
