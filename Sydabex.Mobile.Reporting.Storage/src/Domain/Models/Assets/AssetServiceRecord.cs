using Sydabex.Core.Entity;
using Sydabex.Mobile.Reporting.Domain.Models.Orders;
using System.Collections.Generic;

namespace Sydabex.Mobile.Reporting.Domain.Models.Assets
{
    /// <summary>
    /// The asset values recorded for a service; the *Change fields hold values edited on the
    /// order.
    /// </summary>
    public class AssetServiceRecord : BaseEntity
    {
        public string SerialNumber { get; set; }

        public string SerialNumberChange { get; set; }

        public string AssetTag { get; set; }

        public string AssetUser { get; set; }

        public string SegmentName { get; set; }

        public int AssetId { get; set; }

        public virtual Asset Asset { get; set; }

        public virtual ICollection<ServiceOrderItem> ServiceOrderItems { get; set; }
    }
}
