/*
 * Pairs a report definition with a service level and a client; every id is nullable.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
    public class ReportPreference: BaseEntity
    {
        #region Model Properties
        public int? ServiceLevelId { get; set; }
        public int? ReportDefinitionId { get; set; }
        public int? ClientId { get; set; }
        #endregion
    }
}
