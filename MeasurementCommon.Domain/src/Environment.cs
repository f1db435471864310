/*
 * Models a room at a site: it stores the room number and the site's key, and it reaches the site
 * and the assets in the room through virtual navigation properties.
 */
namespace MeasurementCommon.Domain.Models
{
    using MeasurementCommon.Domain.Models.Companies;
    using global::MeasurementCommon.Domain.Models.Assets;
    using System.Collections.Generic;

    public class Environment : BaseMeasurementCommonEntity<int>
    {
        public string RoomNumber { get; set; }
        public int SiteId { get; set; }

        public virtual Site Site { get; set; }
        public virtual ICollection<Asset> Assets { get; set; }
    }
}
