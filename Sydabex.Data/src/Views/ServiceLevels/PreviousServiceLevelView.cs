/*
 * Describes the service level last used for an asset and product, including its group, document
 * reference, standard group ids, and its chosen option ids packed into one delimited string.
 */
using Sydabex.Core.Lib.Extensions;
using System.Linq;

namespace Sydabex.Data.Views.ServiceLevels
{
    public class PreviousServiceLevelView
    {
        public int AssetId { get; set; }
        public int ProductId { get; set; }
        public int ServiceLevelId { get; set; }
        public bool AllowVendorSelectSpecifications { get; set; }
        public string ServiceLevelName { get; set; }
        public string ServiceLevelCode { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentSection { get; set; }
        public string SegmentOptions { get; set; }
        public int? ServiceGroupId { get; set; }
        public string ServiceGroupName { get; set; }
        public int? AsFoundStandardGroupId { get; set; }
        public int? AsLeftStandardGroupId { get; set; }

        /// <summary>
        /// Splits SegmentOptions on '|' and keeps only the pieces for which TryParseNullableInt
        /// yields a value. For example, "12|5" gives [12, 5]. SegmentOptions must not be null,
        /// because Split is called on it directly.
        /// </summary>
        public int[] GetSegmentOptionIds() =>
            SegmentOptions.Split('|')
                .Select(item => item.TryParseNullableInt())
                .Where(item => item.HasValue)
                .Select(item => item.Value)
                .ToArray();
    }
}
