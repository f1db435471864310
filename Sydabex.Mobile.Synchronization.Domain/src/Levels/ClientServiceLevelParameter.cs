/*
 * Holds one client's SelectedValue for a service parameter under a service level:
 * ServiceLevelParameter's fields plus ClientId.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
    public class ClientServiceLevelParameter : BaseEntity
    {
        #region Model Properties
        public int ServiceParameterId { get; set; }
        public int ServiceLevelId { get; set; }
        public int ClientId { get; set; }
        public string SelectedValue { get; set; }
        #endregion
    }
}
