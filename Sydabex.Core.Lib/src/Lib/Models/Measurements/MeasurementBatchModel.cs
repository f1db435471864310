using System.Collections.Generic;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Utils;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// A measurement batch of an order item with who commenced it, its sets and the item's sandbox condition.
    /// </summary>
    public class MeasurementBatchModel
    {
        public int Id { get; set; }
        public MeasurementBatchResult BatchResult { get; set; }
        public MeasurementBatchType BatchType { get; set; }
        public WorkStatus WorkStatus { get; set; }
        public int? StandardId { get; set; }
        public string StandardSubtitle { get; set; }
        public string StandardGroup { get; set; }
        public string StandardTitle { get; set; }
        public int ServiceOrderItemId { get; set; }
        public int? CommencedById { get; set; }
        public int AssetId { get; set; }
        public string CommencedByFirstName { get; set; }
        public string CommencedByLastName { get; set; }
        public string CommencedByAlias { get; set; }
        public List<MeasurementSetModel> MeasurementSets { get; set; }
        public MeasurementConditionModel SandboxCondition { get; set; }

        /// <summary>
        /// Who commenced the batch: alias, first and last name.
        /// </summary>
        public string GetCommencedFullName()
        {
            return StringUtils.ComposeFullName(CommencedByAlias, CommencedByFirstName, CommencedByLastName);
        }
    }
}
