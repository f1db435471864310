using System.Collections.Generic;

namespace MeasurementCommon.Storage.Repositories.Tools.Filters
{   
    /// <summary>
    /// Filter model for measurement tool views search request
    /// </summary>
    public sealed class MeasurementToolViewsSearchFilter
    {
        /// <summary>
        /// Identity of company
        /// </summary>
        public int CompanyId { get; set; }
        /// <summary>
        /// Serial numbers to search for; starts empty rather than null.
        /// </summary>
        public List<string> SerialNumbers { get; set; } = new List<string>();
        /// <summary>
        /// Asset tags to search for; starts empty rather than null.
        /// </summary>
        public List<string> AssetTags { get; set; } = new List<string>();
        /// <summary>
        /// Equipment ids to search for; starts empty rather than null.
        /// </summary>
        public List<string> EquipmentIds { get; set; } = new List<string>();
    }
}
